/*
 * Describes one grid column: the database field, its caption, and how values are looked up,
 * searched, sorted, highlighted and typed, plus any fixed combo items. Every constructor funnels
 * into the fifteen-argument one, which hands its arguments to initialize. A lookup SQL is held as
 * a parsed SqlParser and handed back as lines, and IsLookup reports whether one is held.
 * GridColumnDataConverter persists an instance as a call to the fifteen-argument constructor and
 * shows the caption as its text.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin.Components
{
	[TypeConverter(typeof(GridColumnDataConverter))]
	public class GridColumnData
	{
		/// <summary>
		/// Backing store for DbFieldName; it holds either null or an upper-cased name.
		/// </summary>
		private string dbFieldName;

		/// <summary>
		/// Non-null exactly when a non-empty lookup SQL was set; LookupSql reads and writes through
		/// it.
		/// </summary>
		public QUAVORIX.DbHelper.SqlParser ParsedLookup;

		public DbGrid OwnerGrid;

        /// <summary>
        /// The full constructor, where every other constructor ends up. The designer converter
        /// finds it by this exact parameter type list, so changing the list breaks the
        /// InstanceDescriptor built there.
        /// </summary>
        public GridColumnData(string dbFieldName, string columnCaption, string[] lookupSql, DbSearchMode searchMode, ComboItem[] comboItems, string nullDescription, string[] searchColumnNames, bool useTreeSearch, int pageSize, ColumnModes colMode, string[] dbFieldSQL, Color highlightColor, GridColumnFieldTypes fType, bool temporary, DbSortMode sortMode)
        {
            // initialize takes useTreeSearch after fType rather than in the constructor's
            // position, so keep both argument lists in step when editing either.
            initialize(dbFieldName, columnCaption, lookupSql, searchMode, comboItems, nullDescription, searchColumnNames, pageSize, colMode, dbFieldSQL, highlightColor, fType, useTreeSearch, temporary, sortMode);
		}

        /// <summary>
        /// Same as the full constructor with DbSortMode.Default; fType and temporary default to
        /// String and false.
        /// </summary>
        public GridColumnData(string dbFieldName, string columnCaption, string[] lookupSql, DbSearchMode searchMode, ComboItem[] comboItems, string nullDescription, string[] searchColumnNames, bool useTreeSearch, int pageSize, ColumnModes colMode, string[] dbFieldSQL, Color highlightColor, GridColumnFieldTypes fType = GridColumnFieldTypes.String, bool temporary = false)
			: this(dbFieldName, columnCaption, lookupSql, searchMode, comboItems, nullDescription, searchColumnNames, useTreeSearch, pageSize, colMode, dbFieldSQL, highlightColor, fType, temporary, DbSortMode.Default)
		{
		}

        /// <summary>
        /// A column with no lookup texts, highlight or paging (all rows): a text column of the field.
        /// </summary>
        public GridColumnData(string dbFieldName, string columnCaption, string[] lookupSql = null, DbSearchMode searchMode = DbSearchMode.None, ComboItem[] comboItems = null, string nullDescription = "", string[] searchColumnNames = null)
			: this(dbFieldName, columnCaption, lookupSql, searchMode, comboItems, nullDescription, searchColumnNames, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)
		{
		}

        /// <summary>
        /// The form written by name: sqlPrefix is the field's SQL (DbFieldSql), innerJoinSql says
        /// that SQL names the alias of a lookup's table, so the rows query joins that table.
        /// </summary>
        public GridColumnData(string fieldName, string caption, DbSearchMode searchMode, Color color, string[] fillSql = null, ComboItem[] comboItems = null, string emptyValueText = "", ColumnModes columnModes = ColumnModes.Normal, string[] sqlPrefix = null, GridColumnFieldTypes fieldType = GridColumnFieldTypes.String, DbSortMode sortMode = DbSortMode.Default, int columnWidth = 0, bool innerJoinSql = false)
			: this(fieldName, caption, fillSql, searchMode, comboItems, emptyValueText, null, false, int.MaxValue, columnModes, sqlPrefix, color, fieldType, false, sortMode)
		{
			// ColumnWidth and InnerJoinSql are set after the chained constructor because
			// initialize has no parameters for them.
			ColumnWidth = columnWidth;
			InnerJoinSql = innerJoinSql;
		}

		/// <summary>
		/// The obsolete overloads differ only in which trailing arguments they accept; each passes
		/// false for useTreeSearch and DbSortMode.Default, and fills any other missing values with
		/// String, false, Normal, null or Transparent.
		/// </summary>
		[Obsolete("This GridColumnData constructor is obsolete. Edit the grid to remove it")]
		public GridColumnData(string dbFieldName, string columnCaption, string[] lookupSql, DbSearchMode searchMode, ComboItem[] comboItems, string nullDescription, string[] searchColumnNames, int pageSize, ColumnModes colMode, string[] dbFieldSQL, Color highlightColor, GridColumnFieldTypes fType, bool temporary)
			: this(dbFieldName, columnCaption, lookupSql, searchMode, comboItems, nullDescription, searchColumnNames, false, pageSize, colMode, dbFieldSQL, highlightColor, fType, temporary, DbSortMode.Default)
		{
		}

		[Obsolete("This GridColumnData constructor is obsolete. Edit the grid to remove it")]
		public GridColumnData(string dbFieldName, string columnCaption, string[] lookupSql, DbSearchMode searchMode, ComboItem[] comboItems, string nullDescription, string[] searchColumnNames, int pageSize, ColumnModes colMode, string[] dbFieldSQL, Color highlightColor, GridColumnFieldTypes fType)
			: this(dbFieldName, columnCaption, lookupSql, searchMode, comboItems, nullDescription, searchColumnNames, false, pageSize, colMode, dbFieldSQL, highlightColor, fType, false, DbSortMode.Default)
		{
		}

		[Obsolete("This GridColumnData constructor is obsolete. Edit the grid to remove it")]
		public GridColumnData(string dbFieldName, string columnCaption, string[] lookupSql, DbSearchMode searchMode, ComboItem[] comboItems, string nullDescription, string[] searchColumnNames, int pageSize)
			: this(dbFieldName, columnCaption, lookupSql, searchMode, comboItems, nullDescription, searchColumnNames, false, pageSize, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)
		{
		}

		[Obsolete("This GridColumnData constructor is obsolete. Edit the grid to remove it")]
		public GridColumnData(string dbFieldName, string columnCaption, string[] lookupSql, DbSearchMode searchMode, ComboItem[] comboItems, string nullDescription, string[] searchColumnNames, int pageSize, ColumnModes colMode, string[] dbFieldSQL, Color highlightColor)
			: this(dbFieldName, columnCaption, lookupSql, searchMode, comboItems, nullDescription, searchColumnNames, false, pageSize, colMode, dbFieldSQL, highlightColor, GridColumnFieldTypes.String, false, DbSortMode.Default)
		{
		}

		/// <summary>
		/// Copies the constructor arguments onto properties. A null or empty lookupSql or
		/// dbFieldSQL leaves that property unassigned, and a null or empty comboItems adds nothing.
		/// </summary>
		private void initialize(string _dbFieldName, string columnCaption, string[] lookupSql, DbSearchMode _searchMode, ComboItem[] _comboItems, string _nullDescription, string[] _searchColumnNames, int pageSize, ColumnModes colMode, string[] dbFieldSQL, Color highlColor, GridColumnFieldTypes fType, bool useTreeSearch, bool temp, DbSortMode sortMode = DbSortMode.Default)
		{
			this.DbFieldName = _dbFieldName;
			this.ColumnCaption = columnCaption;
            // LookupSql must be set before ComboItems.AddRange below, because its setter clears
            // ComboItems; reversing the two would drop the supplied items.
            if (lookupSql != null && lookupSql.Length != 0)
            {
                this.LookupSql = lookupSql;
            }
            if (_comboItems != null && _comboItems.Length > 0)
			{
				ComboItems.AddRange(_comboItems);
			}
			this.SearchMode = _searchMode;
			this.SortMode = sortMode;
			this.NullDescription = _nullDescription;
			this.SearchColumnNames = _searchColumnNames;
			this.UseTreeSearchCombo = useTreeSearch;
			this.PageSize = pageSize;
			this.ColumnMode = colMode;
            if(dbFieldSQL != null && dbFieldSQL.Length > 0)
			{
				this.DbFieldSql = dbFieldSQL;
			}
			this.HighlightColor = highlColor;
			this.FieldType = fType;
			this.Temporary = temp;
			// A PageSize below int.MaxValue means paged queries, so the lookup SQL is checked for
			// a paging statement. With the default int.MaxValue no check runs, and the check only
			// runs when a lookup SQL is present.
			if (this.PageSize < int.MaxValue && this.LookupSql != null)
			{
				new SqlParser(this.LookupSql).AssertPageStatement();
			}
		}

		/// <summary>
		/// Used on the designer path, where properties are assigned one by one afterwards; PageSize
		/// starts unpaged and NullDescription starts empty rather than null.
		/// </summary>
		public GridColumnData()
		{
			PageSize = Int32.MaxValue;
			NullDescription = "";
		}

		[Category("QUAVORIX Admin")]
		[Description("The text displayed in column heading.")]
		public string ColumnCaption { get; set; } = "";

		[Category("QUAVORIX Admin")]
		[Description("The database field handled by the grid column")]
		public string DbFieldName
		{
			get { return dbFieldName; }
			// Upper-cases the name, so cust_id is stored as CUST_ID; a null value is ignored and
			// the previous name is kept.
			set
			{
				if (value != null)
					dbFieldName = value.ToUpper();
			}
		}

		[Category("QUAVORIX Admin")]
		[Description("The search mode of the grid column.")]
		public DbSearchMode SearchMode { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("The sort mode for string columns")]
		public DbSortMode SortMode { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("Normal: the column is threated as a usual, no special operation will be performed.\nHighlightHidden: the column will be used to highlight the row, in case the value in it is 1. The column will not be displayed in the grid.\nHighlightShow: the column will be used to highlight the row, in case the value in it is 1. The column will be displayed in the grid.")]
		public ColumnModes ColumnMode { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("The color to be used when highlighting the row. It will be used only if the column has the ColumnMode property set to HighlightHidden or HighlightShow.")]
		public Color HighlightColor { get; set; } = Color.Red;

		[Category("QUAVORIX Admin")]
		[Description("If field is a is a foreign key to another table, this is the SQL statement that fills the lookup combo box.")]
		public string[] LookupSql
		{
			// Returns the parser's original SQL split on newline, or null when the column has no
			// lookup.
			get
			{
				if (ParsedLookup != null)
					return ParsedLookup.OriginalSql.Split('\n');
				else
					return null;
			}
			// A non-empty array parses a new SqlParser and discards any fixed combo items held so
			// far; null or an empty array removes the lookup.
			set
			{
				if (value != null && value.Length > 0)
				{
					ParsedLookup = new SqlParser(value);
					ComboItems.Clear();
				}
				else
					ParsedLookup = null;
			}
		}

		[Browsable(false)]
		public bool IsLookup
		{
			get { return (ParsedLookup != null); }
		}
		/// <summary>
		/// Get-only, so the instance is never replaced; Content visibility makes the designer
		/// serialize the items inside it.
		/// </summary>
		[Category("QUAVORIX Admin")]
		[Description("The list of items that are used in the combo box.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ComboItemCollection ComboItems { get; } = new ComboItemCollection();
		/// <summary>
		/// Replaces ComboItems with one item per enum value. ID is the integer value and
		/// Description is the translated name; a value that alias members share is listed once. The
		/// assert only accepts int-backed enums.
		/// </summary>
		public void FillListBox<T>()
		{
			if (ComboItems != null)
			{
				Type underlyingType = Enum.GetUnderlyingType(typeof(T));
				if ((ComboItems != null) && typeof(T).IsEnum)
				{
					Trace.Assert(underlyingType == typeof(int), "Underlying type must be integer!");
					ComboItems.Clear();
					// For an enum { A = 0, B = 5 } this adds two items: ID 0 with the translated
					// A, and ID 5 with the translated B.
					foreach (Enum enumValue in Enum.GetValues(typeof(T)).Cast<Enum>().Distinct())
					{
						// Convert.ChangeType turns the boxed enum value into its int, so B = 5
						// gives ID 5.
						ComboItems.Add(new ComboItem((int)Convert.ChangeType(enumValue, underlyingType), Trl.TrlEnum(enumValue)));
					}
				}
			}
		}
		[Category("QUAVORIX Admin")]
		[Description("The description of null fields when a lookup field is used")]
		public string NullDescription { get; set; }
		[Category("QUAVORIX Admin")]
		[Description("The name of the search columns when a DbSearchCombo is used in the column")]
		public string[] SearchColumnNames { get; set; }
		[Category("QUAVORIX Admin")]
		[Description("True if a DbTreeSearchCombo is to be used in the column, if false a DbSearchCombo is used")]
		public bool UseTreeSearchCombo { get; set; }
		[Category("QUAVORIX Admin")]
		[Description("The size of a query page for DbSearchComboBox editors. If int.MaxValue, pagemode is disabled.")]
		public int PageSize { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("Field type to be used for fields not directly retrieved from the database table,but determined by the DbFieldSql")]
		[DefaultValue(GridColumnFieldTypes.String)]
		public GridColumnFieldTypes FieldType { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("When this property is set, the field data is retrieved from a specific SQL statement, instead directly from a table field. The FieldType property needs to be set, too")]
		public string[] DbFieldSql { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("The width of the grid column; 0 keeps the grid's width.")]
		[DefaultValue(0)]
		public int ColumnWidth { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("If true, the DbFieldSql names the alias of a lookup table, which the grid query then joins")]
		[DefaultValue(false)]
		public bool InnerJoinSql { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("If true, the column is temporary and will be ignored while inserting / updating")]
		[DefaultValue(false)]
		public bool Temporary { get; set; }
	}
}
