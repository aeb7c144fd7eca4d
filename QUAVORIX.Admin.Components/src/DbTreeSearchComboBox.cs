/*
 * A lookup editor that shows an inner text box for a record code and paints the matching
 * description beside it, storing the record's integer id as its value. Setting DbValue turns an id
 * into code, description and read-only state, using the TreeSearchPopup cache first and then a
 * single-row query built from ComboFillSql. When the user types a code and leaves the box or
 * presses Enter, the code is looked up and becomes the new id; if nothing matches, the text can be
 * cleared and the popup opened. Opening the popup, SetupComboBox and FillComboBox each parse
 * ComboFillSql, pass it through Globals.ModifyFillComboSQL, and initialize the popup with the
 * search columns and limits. The isCodeValid flag records whether the edit text still matches
 * EditValue, and it decides whether a lookup searches by typed code or by id.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using DevExpress.XtraEditors.Controls;

namespace QUAVORIX.Admin.Components
{
    public class DbTreeSearchComboBox : DevExpress.XtraEditors.PopupContainerEdit, IDbControl
    {
        /// <summary>
        /// True while the inner edit's text was produced from the current value; any edit of the
        /// text clears it, and a DbValue assignment sets it again.
        /// </summary>
        private bool isCodeValid;
        /// <summary>
        /// Inner text box docked on the left that holds the code; the description is painted to its
        /// right.
        /// </summary>
        private readonly DbTextEdit edit;
        /// <summary>
        /// Description text drawn next to the code by OnPaint and returned by Description and
        /// FullText.
        /// </summary>
        private string comboString;
        /// <summary>
        /// Read-only state of the current record as reported by GetCodeDescription; it switches the
        /// description area to a gradient fill.
        /// </summary>
        private bool isReadOnly;
        private string dbFieldName;
        private DbController controller;
        private string defaultValue;
        private System.Windows.Forms.Label label;
        private QUAVORIXLabelControl labelControl;
        private DbSearchMode searchMode;
        private string[] comboFillSql;
        private string nullDescription;
        string[] searchColumnNames;
        private bool showFullDescription;
        private int maxRecords;
        private Color readOnlyColor;
        private bool nullable;
        private System.ComponentModel.IContainer components;
        private bool automaticLookup = true;

        /// <summary>
        /// database field name for binding content
        /// </summary>
        [Category("QUAVORIX Admin")]
        public string DbFieldName
        {
            get { return dbFieldName; }
            set
            {
                // A null assignment is ignored and keeps the previous name; other names are stored
                // in upper case.
                if (value != null)
                {
                    dbFieldName = value.ToUpper();
                }
            }
        }
        /// <summary>
        /// database controller for reading and writing the database
        /// </summary>
        [Category("QUAVORIX Admin")]
        public DbController DbController
        {
            get { return controller; }
            set
            { controller = value; }
        }
        /// <summary>
        /// default value when new record is created
        /// </summary>
        [Category("QUAVORIX Admin")]
        [DefaultValue(null)]
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        [DefaultValue(null)]
        [Browsable(false)]
        public Label Label
        {
            get { return label; }
            set { label = value; }
        }
        [Category("QUAVORIX Admin")]
        [DefaultValue(null)]
        public QUAVORIXLabelControl LabelControl
        {
            get { return labelControl; }
            set
            {
                // Clearing Label makes the plain label no longer follow the control's visibility,
                // since OnVisibleChanged uses LabelControl first.
                labelControl = value;
                Label = null;
            }
        }

        [Browsable(false)]
        public Control Control
        {
            get { return this; }
        }
        [Category("QUAVORIX Admin")]
        [DefaultValue(DbSearchMode.None)]
        public DbSearchMode SearchMode
        {
            get { return searchMode; }
            set { searchMode = value; }
        }
        [Browsable(false)]
        public string SearchValue
        {
            get { return EditValue == null || EditValue is DBNull ? null : EditValue.ToString(); }
        }
        [Category("QUAVORIX Admin")]
        [DefaultValue(null)]
        [Description("The SQL stetement used to fill the search combo box. If \"\",items are configurable using the Properties.Items collection")]
        public string[] ComboFillSql
        {
            get { return comboFillSql; }
            set
            {
                if (value != null)
                {

                    // An empty array, or one whose lines joined together are only whitespace, is
                    // stored as null; for example { " ", "" } joins to " ", which trims to empty.
                    if (value.Length == 0 || string.Join("", value).Trim() == "")
                    {
                        value = null;
                    }
                }
                comboFillSql = value;
            }
        }
        [Category("QUAVORIX Admin")]
        [DefaultValue(null)]
        public string NullDescription
        {
            get { return nullDescription; }
            set
            {
                nullDescription = value;
            }
        }
        [Category("QUAVORIX Admin")]
        public string[] SearchColumnNames
        {
            get { return searchColumnNames; }
            set
            {
                searchColumnNames = value;
            }
        }
        [Category("QUAVORIX Admin")]
        public bool ShowFullDescription
        {
            get { return showFullDescription; }
            set
            {
                showFullDescription = value;
            }
        }
        [Category("QUAVORIX Admin")]
        [DefaultValue(int.MaxValue)]
        public int MaxRecords
        {
            get { return maxRecords; }
            set
            {
                maxRecords = value;
            }
        }
        [Category("QUAVORIX Admin")]
        public int EditWidth
        {
            get { return edit.Width; }
            set { edit.Width = value; }
        }

        #region IDbControl member
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbDefaultValue
        {
            get
            {
                return defaultValue;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
        {
            set
            {
                // Null clears everything and leaves no description at all, unlike DBNull, which
                // shows the translated NullDescription.
                if (value == null)
                {
                    EditValue = null;
                    comboString = "";
                    edit.Text = "";
                    isReadOnly = false;
                }
                else
                {
                    EditValue = value;
                    // DBNull and string values are not looked up as ids; the code box is emptied
                    // and the null description is shown.
                    if ((value is DBNull) || (value is string))
                    {
                        edit.Text = "";
                        comboString = Trl.T(NullDescription);
                        isReadOnly = false;
                    }
                    else
                    {
                        string code;
                        // Any other value is treated as a record id, and code, description and
                        // read-only state come from GetCodeDescription.
                        GetCodeDescription(out code, out comboString, out isReadOnly);
                        edit.Text = code;
                    }
                }

                // Set after the text assignments so that any change handling they trigger does not
                // leave the flag false.
                isCodeValid = true;
            }
            get
            {
                // Reading the value has a side effect: an empty code box turns EditValue into
                // DBNull, so a cleared box reads as a database null.
                if (edit.Text == "")
                {
                    EditValue = DBNull.Value;
                }
                return EditValue;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DbIsReadOnly
        {
            get { return isReadOnly; }
        }
        #endregion
        #region further properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ReadOnlyColor
        {
            get { return readOnlyColor; }
            set
            {
                readOnlyColor = value;
                // The colour is also passed on to the popup when the popup is a TreeSearchPopup,
                // so both use the same read-only shade.
                TreeSearchPopup p = Properties.PopupControl as TreeSearchPopup;
                if (p != null)
                {
                    p.ReadOnlyColor = readOnlyColor;
                }
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Nullable
        {
            get { return nullable; }
            set { nullable = value; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EditText
        {
            get { return edit.Text; }
            set
            {
                // The lookup in edit_LostFocus may replace the text with the found record's code
                // or clear it, so the given text is written back afterwards and stays visible.
                edit.Text = value;
                edit_LostFocus(null, null);
                edit.Text = value;
            }
        }
        /// <summary>
        /// returns code and description as a string
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FullText
        {
            get
            {
                // For example, code "A1" with description "Widget" gives "A1 Widget"; with an
                // empty code only the description is returned.
                return (!string.IsNullOrEmpty(EditText)) ? EditText + " " + comboString : comboString;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Description
        {
            get { return comboString; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeSearchPopup PopupControl
        {
            get
            {
                    // This is a direct cast, so it fails if PopupControl was replaced by a control
                    // that is not a TreeSearchPopup.
                    return (TreeSearchPopup)Properties.PopupControl;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SearchTableAlias
        {
            get
            {
                // Without a popup the alias reads as empty and writes are dropped.
                if(PopupControl != null)
                {
                    return PopupControl.SearchTableAlias;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if(PopupControl != null)
                {
                    PopupControl.SearchTableAlias = value;
                }
            }
        }
        /// <summary>
        /// Number of records found
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RecordCount
        {
            get
            {
                if (PopupControl == null)
                {
                    return 0;
                }
                return PopupControl.RecordCount;
            }
        }
        
        [Category("QUAVORIX Admin")]
        [DefaultValue(true)]
        [Description("If true, the lookup automatically opens if the value being set in the field is not found in the list")]
        public bool AutomaticLookup
        {
            get { return automaticLookup; }
            set { automaticLookup = value; }
        }
        #endregion
        #region Events
        public event QUAVORIX.Admin.Components.FieldChanged OnFieldChanged;
        #endregion
        #region overrides
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            edit.ReadOnly = Properties.ReadOnly;
        }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // Passing the new value through the DbValue setter refreshes code, description,
            // read-only state and isCodeValid on every value change.
            DbValue = EditValue;
            // Listeners are not told about a null value, but DBNull is passed on.
            if (OnFieldChanged != null && EditValue != null)
            {
                OnFieldChanged(DbFieldName, DbValue);
            }
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // When a LabelControl is set, it alone follows visibility and the plain Label is left
            // unchanged.
            if (LabelControl != null)
            {
                LabelControl.Visible = Visible;
                return;
            }
            if (label != null)
            {
                label.Visible = Visible;
            }
        }
        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the container is moved to the inner code box, so typing always goes
            // into the code.
            edit.Focus();
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DbTreeSearchComboBox()
        {


            // DbSearchComboBox
            edit = new DbTextEdit
            {
                Top = 0,
                Left = 0,
                Properties = { AutoHeight = false },
                Height = Height - 1,
                Width = 80,
                Dock = DockStyle.Left,



            };
            // Text changes mark the code as unconfirmed; leaving the box or pressing Enter then
            // triggers the lookup, and the Down key opens the popup.
            edit.EditValueChanged += new System.EventHandler(this.edit_EditValueChanged);
            edit.LostFocus += new System.EventHandler(this.edit_LostFocus);
            edit.KeyDown += new KeyEventHandler(this.edit_KeyDown);
            Controls.Add(edit);
            Properties.PopupSizeable = true;
            Properties.PopupControl = new QUAVORIX.Admin.Components.TreeSearchPopup();
            this.QueryPopUp += new System.ComponentModel.CancelEventHandler(DbSearchComboBox_QueryPopUp);
            // The container's own text editor is hidden so that the inner edit is the only input
            // area and the description can be painted in the rest of the box.
            Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            // Default header captions for the popup's search columns, translated once here.
            SearchColumnNames = new string[] { Trl.T("Code"), Trl.T("Description") };

            // Matches the DefaultValue attribute on MaxRecords, so by default the popup loads
            // without a row limit.
            this.maxRecords = int.MaxValue;
            
        }
        #endregion
        #region private methods
        private void edit_EditValueChanged(object sender, EventArgs e)
        {
            // Any change to the code text means it must be resolved again by code, not by the
            // stored id.
            isCodeValid = false;
        }
        /// <summary>
        /// Color the surrounding box
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The inner edit always uses the container's font.
            edit.Font = Font;
            base.OnPaint(e);
            Brush b;
            RectangleF r = ClientRectangle;
            // The description area starts at the edit's right edge and leaves edit.Height - 2
            // pixels free at the right; for a 300-pixel client width, edit.Right 80 and
            // edit.Height 20, it is 202 pixels wide starting at X 80.
            r.Width -= edit.Right + edit.Height - 2;
            r.X += edit.Right;
            r.Y += 1;
            r.Height -= 2;
            if (isReadOnly)
            {
                b = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.White, readOnlyColor, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
            }
            else
            {
                b = new SolidBrush(BackColor);
            }
            e.Graphics.FillRectangle(b, r);
            StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            Color col = ForeColor;
            // When disabled, the disabled appearance's fore colour is used only if that appearance
            // enables it, and the code box uses the same colour as the description.
            if (!Enabled && this.Properties.AppearanceDisabled.Options.UseForeColor)
            {
                col = this.Properties.AppearanceDisabled.ForeColor;
            }
            edit.ForeColor = col;
            using (SolidBrush textBrush = new SolidBrush(col))
            {
                e.Graphics.DrawString(comboString, Font, textBrush, r, sf);
            }

            b.Dispose();
            sf.Dispose();
        }
        private void DbSearchComboBox_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int selectedID = 0;

            // A DBNull value opens the popup with selectedID 0; otherwise the current id is passed
            // on so the popup can mark that record.
            if (!(DbValue is DBNull))
            {
                selectedID = Convert.ToInt32(DbValue);
            }
            SqlParser p = new SqlParser(ComboFillSql);
            Globals.ModifyFillComboSQL(this, p);
            ((TreeSearchPopup)Properties.PopupControl).Initialize(p, SearchColumnNames, MaxRecords, nullable, nullDescription, showFullDescription, selectedID, false);

        }

        #endregion
        #region public methods
        /// <summary>
        /// Clear the control
        /// </summary>
        public void Clear()
        {
            PopupControl.Clear();
            // Reset to the edit type the cleared popup reports.
            this.edit.EditType = PopupControl.GetEditType();



        }
        /// <summary>
        /// Fill the internal combo box items
        /// </summary>
        public void SetupComboBox()
        {
            SqlParser p = new SqlParser(ComboFillSql);

            Globals.ModifyFillComboSQL(this, p);
            ((TreeSearchPopup)Properties.PopupControl).Initialize(p, SearchColumnNames, 0, nullable, nullDescription, showFullDescription, 0, false);
            // An alias set earlier is kept; only an empty one is replaced by the table name parsed
            // from the SQL.
            if (string.IsNullOrEmpty(PopupControl.SearchTableAlias))
            {
                PopupControl.SearchTableAlias = p.TableName;
            }
     
            this.edit.EditType = PopupControl.GetEditType();
        }
        /// <summary>
        /// fill the internal combo box items
        /// </summary>
        public void FillComboBox()
        {
            SqlParser p = new SqlParser(ComboFillSql);

            Globals.ModifyFillComboSQL(this, p);
            ((TreeSearchPopup)Properties.PopupControl).Initialize(p, SearchColumnNames, MaxRecords, nullable, nullDescription, showFullDescription, 0, false);
            this.edit.EditType = PopupControl.GetEditType();
        }
        /// <summary>
        /// Get the code if searchvalue is the id
        /// </summary>
        /// <param name="editText">Returns only code
        /// </param>
        /// <param name="description">Returns only description</param>
        public void GetCodeDescription(out string editText, out string description)
        {
            GetCodeDescription(out editText, out description, out bool readOnly);
        }
        /// <summary>
        /// Get the code if searchvalue is the id
        /// </summary>
        /// <param name="editText">Returns the code</param>
        /// <param name="description">Returns the description</param>
        /// <param name="readOnly">Returns readonly</param>
        public void GetCodeDescription(out string editText, out string description, out bool readOnly)
        {
            // Null and DBNull give an empty code and description and no read-only state, with no
            // lookup.
            if (EditValue == null || EditValue is System.DBNull)
            {
                editText = "";
                description = "";
                readOnly = false;
                return;
            }
            int id = Convert.ToInt32(EditValue);


            // The popup's cached data is tried first; the database is queried only when the popup
            // cannot resolve the id.
            if (!PopupControl.GetCodeDescription(id, out editText, out description, out readOnly))
            {
                string sqlComboFill = "";
                foreach (string s in ComboFillSql)
                {
                    // Lines starting with "!!" are left out of the SQL used for this single-id
                    // query; the others are joined with line breaks.
                    if (!s.StartsWith("!!"))
                    {
                        sqlComboFill += s + "\n";
                    }
                }
                SqlParser p = new SqlParser(sqlComboFill);
                // The id condition uses SearchTableAlias when one is set, so it matches the alias
                // used in the SQL, and falls back to the parsed table name.
                string tableName = string.IsNullOrEmpty(SearchTableAlias) ? p.TableName : SearchTableAlias;
                p.AdditionalConditions = $"AND {tableName}.id = {id} ";
                Globals.ModifyFillComboSQL(this, p);
                MemDataTable dt = new MemDataTable(Globals.GetCompressedLookupValues(p.ToString()), false, "");
                if (dt.Rows.Count > 0)
                {
                    System.Data.DataRow row = dt.Rows[0];
                    // The result layout is assumed to be id first, code in column 2 and
                    // description in columns 3 and up.
                    editText = row[2].ToString();
                    for (int i = 3; i < dt.Columns.Count; i++)
                    {
                        // Description columns are appended, each followed by a space, to whatever
                        // the popup call left in description; columns "Red" and "Box" add "Red Box
                        // ".
                        description += row[i] ?.ToString() + " ";
                    }
                }
            }
        }
        /// <summary>
        /// Manual select a certain record by index
        /// </summary>
        /// <param name="index"></param>
        public void SelectRecord(int index)
        {
            // Assigning EditValue goes through OnEditValueChanged, so code and description follow
            // the selected record.
            EditValue = PopupControl.GetRecordID(index);

        }
        #endregion

        private void edit_LostFocus(object sender, EventArgs e)
        {
            // Empty field sets DbValue NULL
            if (edit.Text == "")
            {
                // An empty code box always means a database null, whatever Nullable says.
                EditValue = DBNull.Value;
                return;
            }
            if (Nullable)
            {
                // In a nullable field, typing the null caption (NullDescription, or the translated
                // "None" when that is empty) also means a database null.
                string niltext = string.IsNullOrEmpty(NullDescription) ? Trl.T("None") : NullDescription;
                // Empty text '(None)' sets DbValue NULL
                if (edit.Text == niltext)
                {
                    EditValue = DBNull.Value;
                    return;
                }
            }

            SqlParser p = new SqlParser(ComboFillSql);
            Globals.ModifyFillComboSQL(this, p);
            // Lookup either by entered code or ID
            if (!isCodeValid)
            {
                p.AdditionalConditions += $"AND {p.GetNotAliasedField(2)}={SqlHelper.ToChar(edit.Text)}";
            }
            else
            {
                p.AdditionalConditions += $"AND {p.GetNotAliasedField(0)}={SqlHelper.ToChar(EditValue)}";

            }
            DbDataRecord d = Globals.SelectRecord(p.ToString());
            if (d != null)
            {
                // Storing the found id through DbValue replaces the typed text with the record's
                // own code and description.
                DbValue = d.ID;
            }
            else
            if (AutomaticLookup)
            {
                edit.Text = "";
                comboString = "";
                ShowPopup();
            }
            return;
        }
        /// <summary>
        /// Open the lookup if Down key used, select and close if Enter pressed
        /// </summary>
        private void edit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ShowPopup();

           }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter runs the same code lookup as leaving the box, so a typed code is resolved
                // without moving focus.
                edit_LostFocus(sender, e);
            }
    }
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is disposed here; the inner edit and popup are
            // left to the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
