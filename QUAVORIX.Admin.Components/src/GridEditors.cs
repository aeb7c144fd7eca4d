using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Compression;
using QUAVORIX.Admin;
using System.ServiceModel;
using System.ServiceModel.Description;
namespace QUAVORIX.Admin.Components
{
	/// <summary>
	/// DbEditor used to edit a time value expressed in minutes.
	/// </summary>
	public class GridTimeEditor : RepositoryItemTimeEdit
	{
#if !COMPACT_FRAMEWORK
		/// <summary>
		/// The types of editing for time.
		/// </summary>
		public enum EditTypes
		{
			/// <summary>
			/// Time in format HH:mm (minutes).
			/// </summary>
			Minutes,
			/// <summary>
			/// Time in format mm:ss (seconds)
			/// </summary>
			Seconds
		}
		private EditTypes editType;

		/// <summary>
		/// Constructor.
		/// </summary>
		public GridTimeEditor()
		{
			EditType = EditTypes.Minutes;
		}

		/// <summary>
		/// Gets or sets the editing type.
		/// </summary>
		public EditTypes EditType
		{
			get
			{
				return editType;
			}
			set
			{
				EditMask = value == EditTypes.Minutes ? "t" : "mm:ss";
				editType = value;
			}
		}
#endif
	}	

	/// <summary>
	/// DbEditor used to edit a datetime value.
	/// </summary>
	public class GridDateTimeEditor : RepositoryItemDateEdit
	{
#if !COMPACT_FRAMEWORK
		/// <summary>
		/// Constructor
		/// </summary>
		public GridDateTimeEditor()
		{
			this.DisplayFormat.FormatString = "G";
			this.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;

			this.EditFormat.FormatString = "G";
			this.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;

			this.EditMask = "G";
		}
#endif
	}
	
	/// <summary>
	/// DbEditor used to edit a date value.
	/// </summary>
	public class GridDateEditor : RepositoryItemDateEdit
	{
#if !COMPACT_FRAMEWORK
		/// <summary>
		/// Constructor
		/// </summary>
		public GridDateEditor()
		{
		}
#endif
	}

	/// <summary>
	/// DbEditor used to edit a boolean value (suppose to be numeric 0 or 1).
	/// </summary>
	public class GridBooleanEditor : RepositoryItemCheckEdit
	{
#if !COMPACT_FRAMEWORK
		/// <summary>
		/// Constructor
		/// </summary>
		public GridBooleanEditor()
		{

		}
#endif
	}

	/// <summary>
	/// DbEditor used to edit a multilanguage text. It hide the standard TextEdit behind and shows a dialog to edit the any language.
	/// </summary>
	public class GridMemoEditor : RepositoryItemButtonEdit, IMultilanguageGridEditor
	{
		/// <summary>
		/// True if the field can be null. If true, a button "No Value" is shown in the multilanguage popup.
		/// </summary>
		public bool Nullable;

		/// <summary>
		/// The underlying MultiLanguageManager used when in multilanguage mode (otherwise, it's null).
		/// </summary>
		private MultiLanguageManager multi;
#if !COMPACT_FRAMEWORK
		/// <summary>
		/// Constructor, set the default values (Visible = true), (Clickable = true), (ReadOnly = false).
		/// </summary>
		public GridMemoEditor(IMultilanguageGridControl dbGrid)
		{
			OwnerGrid = dbGrid;
			ButtonClick += (sender, args) => OpenEditForm();
			Click += (sender, args) => OpenEditForm();
			KeyDown += (sender, args) => OpenEditForm();
		}
#endif
		public IMultilanguageGridControl OwnerGrid { get; }

		/// <summary>
		/// True if the multilanguage is enabled (through Globals class) and if there is a valid MultiLanguageTable.
		/// </summary>
		public bool MultilanguageEnabled
		{
			get
			{
				return Globals.MultilanguageEnabled && multi != null;
			}
		}

		/// <summary>
		/// The table of the multilanguage descriptions.
		/// </summary>
		public DbDataTable MultilanguageTable
		{
			set { multi.MultilanguageTable = value; }
			get { return multi.MultilanguageTable; }
		}

		/// <summary>
		/// The dbname of the multilanguage table, used to store the descriptions.
		/// </summary>
		public string DbFieldName
		{
			get { return Name; }
		}


		/// <summary>
		/// Get the description for the current language. Overrided by TextEdit.
		/// </summary>
		/// <param name="languageID"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public string GetMultilanguageDescription(int languageID, string defaultValue)
		{
			string ignored;
			return GetMultilanguageDescription(languageID, defaultValue, out ignored);
		}

		/// <summary>
		/// Get the description for the current language. If the description is already there, return that one, otherwise return the original one from multilanguage table. This implementation is virtuals.
		/// </summary>
		/// <param name="languageID"></param>
		/// <param name="defaultValue"></param>
		/// <param name="actualValue"></param>
		/// <returns></returns>
		public string GetMultilanguageDescription(int languageID, string defaultValue, out string actualValue)
		{
			actualValue = string.Empty;
			if (multi == null)
			{
				return defaultValue;
			}
			return multi.GetDescriptionForLanguage(languageID, defaultValue, out actualValue);
		}

		/// <summary>
		/// Set the current language description for this editor, only if multilanguage is enabled.
		/// </summary>
		/// <param name="description"></param>
		/// <param name="languageID"></param>
		public void SetMultilanguageDescription(int languageID, string description)
		{
			if (multi != null)
			{
				multi.SetDescriptionForLanguage(languageID, description);
			}
		}

		/// <summary>
		/// Transform this editor into a multiline editor.
		/// </summary>
		internal void SetAsMultilanguage()
		{
			multi = new MultiLanguageManager();
			multi.DbFieldName = Name;
			//set the right buttons
			DevExpress.XtraEditors.Controls.EditorButton info = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph);
			info.Caption = "文A";
			this.Buttons.Add(info);
		}

		/// <summary>
		/// Open the edit form.
		/// </summary>
		private void OpenEditForm()
		{
			GridView g = OwnerGrid.MainView;
			if (multi == null)
			{
				((TextEdit)(g.ActiveEditor)).Text = DbMultiLanguageMemoForm.EditLanguageValues(multi, g.FocusedColumn.Caption, (TextEdit)g.ActiveEditor);
				return;
			}
			DataRow row = g.GetFocusedDataRow();
			MultilanguageTable = OwnerGrid.GetLanguageTable(row);
			SetMultilanguageDescription(Globals.CurrentMultilanguageLanguageID, g.ActiveEditor.Text);

			DbMultiLanguageMemoForm.EditLanguageValues(multi, g.FocusedColumn.Caption, (TextEdit)g.ActiveEditor);

			((TextEdit)(g.ActiveEditor)).Text = multi.GetDescriptionForLanguage(
				Globals.CurrentMultilanguageLanguageID, SafeConvert.ToString(g.ActiveEditor?.Text), out var multiLanguageItemWithDefaultLanguage);

			if (row != null)
			{
				if (Globals.CurrentMultilanguageLanguageID != Globals.MainMultilanguageLanguageID)
				{
					multi.GetDescriptionForLanguage(Globals.MainMultilanguageLanguageID, g.ActiveEditor.Text, out var multiLanguageItem);
					if (!string.IsNullOrEmpty(multiLanguageItem))
					{
						row[DbFieldName] = multiLanguageItem;
					}
				}
			}
		}
	}


	/// <summary>
	/// DbEditor used to edit a text. Used for numerics or strings.
	/// </summary>
	public class GridTextEditor : RepositoryItemButtonEdit, IMultilanguageGridEditor
	{
		private TextEditEditTypes editType;

		/// <summary>
		/// The number of decimals allowed.
		/// </summary>
		public int NumericScale;

		/// <summary>
		/// True if only positive numbers are allowed.
		/// </summary>
		public bool Positive;

		/// <summary>
		/// True if the field can be null.
		/// </summary>
		public bool Nullable;

		/// <summary>
		/// The editing mode of this DbTextEdit.
		/// </summary>
		public TextEditEditTypes EditType
		{
			get { return editType; }
		}

		/// <summary>
		/// Set the editing mode of this DbTextEdit, finding all the other parameters like nummeric editing.
		/// </summary>
		/// <param name="type">The editing type mode.</param>
		/// <param name="numericPrecision">Precision of the number (01234.56789 --> 05)</param>
		/// <param name="numericScale">Scale of the number (0123456.789 --> 3)</param>
		/// <param name="stringSize">Maximum size of a string mode.</param>
		public void SetEditType(TextEditEditTypes type, int numericPrecision, int numericScale, int stringSize)
		{
			editType = type;
			MaxNumericDigits = numericPrecision - numericScale;
			NumericScale = numericScale;
			#if !COMPACT_FRAMEWORK
			switch (editType)
			{
				case TextEditEditTypes.Currency:
					NumericScale = DbTextEdit.CurrencyDecimals + DbTextEdit.CurrencyOptionalDecimals;
					string format = "###,###,###,##0";
					if ((DbTextEdit.CurrencyDecimals > 0) || (DbTextEdit.CurrencyOptionalDecimals > 0))
					{
						format += ".";
					}
					format += new string('0', DbTextEdit.CurrencyDecimals);
					format += new string('#', DbTextEdit.CurrencyOptionalDecimals);

					this.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
					this.DisplayFormat.FormatString = format;
					this.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
					this.MaxLength = numericPrecision - numericScale + DbTextEdit.CurrencyDecimals + DbTextEdit.CurrencyOptionalDecimals + 2;
					break;
				case TextEditEditTypes.Float:
					//get the format string
					string formatString = "###,###,###,##0";
					if (NumericScale > 0)
						formatString += "." + new string('#', NumericScale);

					this.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
					this.DisplayFormat.FormatString = formatString;
					this.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
					this.MaxLength = numericPrecision + 2;
					break;
				case TextEditEditTypes.Integer:
					this.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
					this.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
					this.MaxLength = numericPrecision;
					break;
				default:
					this.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
					this.EditFormat.FormatType = DevExpress.Utils.FormatType.None;
					this.MaxLength = stringSize;
					break;
			}
#endif
		}

		/// <summary>
		/// The underlying ownerGrid
		/// </summary>
		public DbGrid OwnerGrid { get; }

		/// <summary>
		/// Constructor
		/// </summary>
		public GridTextEditor(DbGrid ownerGrid)
			: this()
		{
			this.OwnerGrid = ownerGrid;
		}

		/// <summary>
		/// The maximum number of integer digits.
		/// </summary>
		public int MaxNumericDigits = int.MaxValue;

		/// <summary>
		/// Constructor
		/// </summary>
		public GridTextEditor()
		{
			#if !COMPACT_FRAMEWORK
			//set the parse and validation mode			
			ParseEditValue += new ConvertEditValueEventHandler(OnParseEditValue);
			EditValueChanging += new ChangingEventHandler(OnEditValueChanging);
			#endif
			editType = TextEditEditTypes.String;
		}

		/// <summary>
		/// If the value is blank, seth the value to NULL.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnParseEditValue(object sender, ConvertEditValueEventArgs e)
		{
			if ((EditType != TextEditEditTypes.String) && (e.Value != null) && (e.Value is string)
				&& (e.Value.ToString() == ""))
			{
				e.Value = System.DBNull.Value;
			}
		}

		/// <summary>
		/// Validate the edit value.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnEditValueChanging(object sender, ChangingEventArgs e)
		{
			DbTextEdit.ValidateTextEditData((TextEdit)sender, editType, Positive, MaxNumericDigits, NumericScale, e); 
		}

		#region multilanguage
		/// <summary>
		/// True if the multilanguage is enabled (through Globals class) and if there is a valid MultiLanguageTable.
		/// </summary>
		public bool MultilanguageEnabled
		{
			get
			{
				return (EditType == TextEditEditTypes.String) && Globals.MultilanguageEnabled && multi != null;
			}
		}

		/// <summary>
		/// The dbname of the multilanguage table, used to store the descriptions.
		/// </summary>
		public string DbFieldName
		{
			get { return Name; }
		}

		/// <summary>
		/// The table of the multilanguage descriptions.
		/// </summary>
		public DbDataTable MultilanguageTable
		{
			set { multi.MultilanguageTable = value; }
			get { return multi.MultilanguageTable; }
		}

		/// <summary>
		/// The underlying MultiLanguageManager used when in multilanguage mode.
		/// </summary>
		private MultiLanguageManager multi = null;

		/// <summary>
		/// Get the description for the current language. Overrided by TextEdit.
		/// </summary>
		/// <param name="languageID"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public string GetMultilanguageDescription(int languageID, string defaultValue)
		{
			string ignored;
			return GetMultilanguageDescription(languageID, defaultValue, out ignored);
		}

		/// <summary>
		/// Get the description for the current language. If the description is already there, return that one, otherwise return the original one from multilanguage table. This implementation is virtuals.
		/// </summary>
		/// <param name="languageID"></param>
		/// <param name="defaultValue"></param>
		/// <param name="actualValue"></param>
		/// <returns></returns>
		public string GetMultilanguageDescription(int languageID, string defaultValue, out string actualValue) 
		{
			actualValue = string.Empty;
			if (multi == null)
			{
				return defaultValue;
			}
			return multi.GetDescriptionForLanguage(languageID, defaultValue, out actualValue);
		}

		/// <summary>
		/// Set the current language description for this editor, only if multilanguage is enabled.
		/// </summary>
		/// <param name="description"></param>
		/// <param name="languageID"></param>
		public void SetMultilanguageDescription(int languageID, string description)
		{
			if (multi != null)
			{
				multi.SetDescriptionForLanguage(languageID, description);
			}
		}

		/// <summary>
		/// Transform this editor into a multiline editor.
		/// </summary>
		internal void SetAsMultilanguage()
		{
			multi = new MultiLanguageManager();
			multi.DbFieldName = Name;
			//set the right buttons
			this.Buttons.Clear();
			this.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph));
			Buttons[0].Caption = "文A";
			Buttons[0].Click += new EventHandler(button_Click);
		}


		/// <summary>
		/// The multilanguage button click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void button_Click(object sender, EventArgs e)
		{
			var view = OwnerGrid.MainView;
			DataRow row = view.GetFocusedDataRow();
			if (row == null)
			{
				return;
			}
			IMultilanguageGridEditor mEdit = view.FocusedColumn.ColumnEdit as IMultilanguageGridEditor;
			if (mEdit != null)
			{
				if (mEdit.MultilanguageEnabled)
				{
					row = view.GetFocusedDataRow();
					if (row != null)
					{
						mEdit.MultilanguageTable = OwnerGrid.GetLanguageTable(row);
						mEdit.SetMultilanguageDescription(Globals.MainMultilanguageLanguageID, row[mEdit.DbFieldName].ToString());
						DbMultiLanguageEditForm.EditLanguageValues(multi, Nullable, MaxLength, view.FocusedColumn.Caption, Cursor.Position);
						((TextEdit) view.ActiveEditor).Text = multi.GetDescriptionForLanguage(
							Globals.CurrentMultilanguageLanguageID, ((TextEdit) view.ActiveEditor).Text, out _);

						if (Globals.CurrentMultilanguageLanguageID != Globals.MainMultilanguageLanguageID)
						{
							multi.GetDescriptionForLanguage(Globals.MainMultilanguageLanguageID, view.ActiveEditor.Text, out var
								multiLanguageItem);
							if (!string.IsNullOrEmpty(multiLanguageItem))
							{
								row[DbFieldName] = multiLanguageItem;
							}
						}

						return;
					}
				}
			}

			MultilanguageTable = OwnerGrid.GetLanguageTable(row);
			SetMultilanguageDescription(Globals.CurrentMultilanguageLanguageID, view.ActiveEditor.Text);
			DbMultiLanguageEditForm.EditLanguageValues(multi, Nullable, MaxLength, view.FocusedColumn.Caption, Cursor.Position);
			((TextEdit) view.ActiveEditor).Text = multi.GetDescriptionForLanguage(
				Globals.CurrentMultilanguageLanguageID, ((TextEdit) view.ActiveEditor).Text, out var multiLanguageItemWithDefaultLanguage);

			if (Globals.CurrentMultilanguageLanguageID != Globals.MainMultilanguageLanguageID)
			{
				multi.GetDescriptionForLanguage(Globals.MainMultilanguageLanguageID, ((TextEdit) view.ActiveEditor).Text, out var
					multiLanguageItem);
				if (!string.IsNullOrEmpty(multiLanguageItem))
				{
					row[DbFieldName] = multiLanguageItem;
				}
			}
		}

		#endregion
	}


	/// <summary>
	/// DbEditor used to edit a combobox with year lookup and foreign keys.
	/// </summary>
	public class GridComboBox : RepositoryItemImageComboBox, IAlphanumericSort
	{
		/// <summary>
		/// True if the field can be null. If true, an item with value "DBNull" (where ToString = NullDescription) will be put in the list and it will have the value DbNull.
		/// </summary>
		public bool Nullable;

		/// <summary>
		/// Specifies whether the list is sorted by code
		/// </summary>
		[System.ComponentModel.Category("QUAVORIX Admin")]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.DescriptionAttribute("When true, the list is sorted using the alphanumeric string comparer")]
		public bool AlphanumericSort { get; set; }

		/// <summary>
		/// The description of null value. Used when ComboFillSql is defined
		/// </summary>
		[System.ComponentModel.Category("QUAVORIX Admin")]
		[System.ComponentModel.DefaultValue(null)]
		[System.ComponentModel.DescriptionAttribute("The description of null value. Used when ComboFillSql is defined")]
		public string NullDescription { get; set; }

		/// <summary>
		/// Sql to fill the combo list dynamically
		/// </summary>
		public SqlParser ComboFillSql;

		/// <summary>
		/// The color that must have read only items
		/// </summary>
		private Color readOnlyColor;

		/// <summary>
		/// The item currently selected and to which the ReadOnly property applies
		/// </summary>
		private DbComboBoxValue currentItem;

		public DbGrid OwnerGrid { get; }

		/// <summary>
		/// The color that must have read only items
		/// </summary>
		public Color ReadOnlyColor
		{
			get
			{
				return readOnlyColor;
			}
			set
			{
				readOnlyColor = value;
			}
		}

		/// <summary>
		/// The item currently selected and to which the ReadOnly property applies
		/// </summary>
		public DbComboBoxValue CurrentItem 
		{
			get 
			{ 
				return currentItem; 
			}
		}

		/// <summary>
		/// Returns true if the current item is read only. For example, if PIC_MAXANTALL has value 5, the current item is 5, and the read only
		/// items are 1,2,3,4,8, it returns true.
		/// </summary>
		/// <returns></returns>
		public bool IsCurrentItemReadOnly()
		{
			return (currentItem != null) && currentItem.ReadOnly;
		}

		public GridComboBox(DbGrid ownGrid)
		{
			#if !COMPACT_FRAMEWORK
			this.PopupSizeable = true; //set to false to use the default size given by the database
			#endif
			this.NullDescription = "";
			this.ComboFillSql = null;

			#if !COMPACT_FRAMEWORK
			this.DrawItem += GridComboBox_DropDownCustomDrawItem;
			this.SelectedIndexChanged += new EventHandler(GridComboBox_SelectedIndexChanged);
			#endif

			OwnerGrid = ownGrid;
		}

#if !COMPACT_FRAMEWORK
		/// <summary>
		/// For combobox with ComboFillSql
		/// </summary>
		public void FillComboBox()
		{ 
			if(ComboFillSql == null)
			{
				return;
			}

			//clone the combobox sql and add additional conditions
			SqlParser clone = new SqlParser(ComboFillSql.OriginalSql);

			// we will call ModifyFillComboSQL to support some modifications when needed (for instance using @currentdateparameter)
			// not pretty but the only way to do it for the moment
			// this must be changed at a certain point if another way is found
			Globals.ModifyFillComboSQL(this, clone);

			//fill the cache		
			int totRecords;
			string compressed = CompressionHelper.GZipArrayToString(Globals.GetCompressedLookupValues(clone.ToString(), out totRecords));
			
			/* convert from the db format to:

				Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<first item>", "<first value>", -1));
				Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<second item>", "<second value>", -1));
				... etc
			*/
			
			//remove all the previus items
			Items.Clear();

			if(Nullable)
			{
				string noneString = Trl.T(NullDescription == "" ? "None":NullDescription);
				Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(noneString, System.DBNull.Value, -1));
			}

			//we start after the header
			int i = compressed.IndexOf('\x04') + 1; 

			// Determine whether the header declares a READONLY column
			bool isValuesEqualToDescription = false;
			string headerLine = compressed.Substring(0, i - 1);
			while (headerLine.Length > 0)
			{
				int pos = headerLine.IndexOf('\n');
				int pos2 = headerLine.IndexOf(',');
				if (pos > 0 && pos2 > 0 && pos2 < pos)
				{
					if(headerLine.Substring(0, pos2).ToUpper().Trim() == "READONLY")
					{
						isValuesEqualToDescription = true;
					}
					headerLine = headerLine.Substring(pos + 1);
				}
				else
				{
					headerLine = "";	//invalid line
				}
			}
			this.BeginUpdate();

			List<DevExpress.XtraEditors.Controls.ImageComboBoxItem> itemList = new List<DevExpress.XtraEditors.Controls.ImageComboBoxItem>();
			for(; i < compressed.Length; i++)
			{
				//Read ID
				int next = compressed.IndexOf('\x03', i);
				int newId = Int32.Parse(compressed.Substring(i, next - i));
				i =  next + 1;
				//Read Description
				next = compressed.IndexOf('\x03', i);				
				string newDescription = compressed.Substring(i, next - i);
				//Read ReadOnly
				bool isReadOnly = false;
				if(isValuesEqualToDescription)
				{
					i = next + 1;
					next = compressed.IndexOf('\x03', i);
					if(next > i)
					{
						string newValue = compressed.Substring(i, next - i).Trim();
						if (newValue == "1")
						{
							//it's not a boolean!! don't do that BS T/F, 0/1 for MSSQL!!
							
							isReadOnly = true;
						}
					}
				}

				DbComboBoxValue dropDownItem = new DbComboBoxValue(newId, isReadOnly);
				
				itemList.Add(new ImageComboBoxItem(newDescription, dropDownItem, -1));

				i = compressed.IndexOf('\x04', next);
			}

			if (AlphanumericSort)
			{
				itemList.Sort(ItemDescriptionsComparer<DevExpress.XtraEditors.Controls.ImageComboBoxItem>.GetComparer(AlphanumericSort));
			}

			Items.AddRange(itemList);
			this.EndUpdate();
		}
#endif

		/// <summary>
		/// Handled event of the "drop down list open" event if the item is readonly and the background needs to be colored
		/// </summary>
		private void GridComboBox_DropDownCustomDrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
#if !COMPACT_FRAMEWORK
			//Get the item as BaseListBoxItem so that you can reach the Value
			if(e.Item is DevExpress.XtraEditors.Controls.ImageComboBoxItem){
				DevExpress.XtraEditors.Controls.ImageComboBoxItem itemm = (DevExpress.XtraEditors.Controls.ImageComboBoxItem) e.Item;
				//check if it has readonly specified, and the value is the custom class
				if (itemm.Value is DbComboBoxValue
					&& ((DbComboBoxValue) itemm.Value).ReadOnly)
				{
					//we can make any color and brush that we want, get the colors from "Appereance" of the combo it self.
					System.Drawing.Brush backBrush = ((e.State & DrawItemState.Selected) != 0)
						? new System.Drawing.SolidBrush(Color.FromArgb(180, 180, 180))
						: new System.Drawing.SolidBrush(this.readOnlyColor);

					//do the backcolor
					e.Graphics.FillRectangle(backBrush, e.Bounds);
					//print the text
					using (System.Drawing.Brush foreBrush = new System.Drawing.SolidBrush(e.Appearance.ForeColor))
					{
						e.Graphics.DrawString(e.Item.ToString(), e.Appearance.Font, foreBrush, e.Bounds);
					}
					//mark as handled so that the default drawing is skipped
					e.Handled = true;
					backBrush.Dispose();
				}
			}
#endif
		}


		/// <summary>
		/// Returns true if the item defined by itemId has the ReadOnly flag checked.
		/// </summary>
		/// <param name="itemId"></param>
		/// <returns></returns>
		public bool IsItemReadOnly(string itemId)
		{
			try
			{
				return IsItemReadOnly(Convert.ToInt32(itemId));
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true if the item defined by itemId has the ReadOnly flag checked.
		/// </summary>
		/// <param name="itemId"></param>
		/// <returns></returns>
		public bool IsItemReadOnly(int itemId)
		{
			bool found = false;
			bool readOnly = false;
			for (int i = 0; (!found) && (i < Items.Count); i++)
			{
				DevExpress.XtraEditors.Controls.ImageComboBoxItem item = Items[i];
				if ((item != null) && (item.Value is DbComboBoxValue))
				{
					DbComboBoxValue value = (DbComboBoxValue) item.Value;
					if (value.ID == itemId)
					{
						found = true;
						readOnly = value.ReadOnly;
					}
				}
			}
			return readOnly;
		}

		/// <summary>
		/// Event handled:index changed,it updates the current combobox item to
		/// determine if the item selected is ReadOnly or not
		/// </summary>
		private void GridComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			currentItem = null;
			DevExpress.XtraEditors.ImageComboBoxEdit combo = sender as DevExpress.XtraEditors.ImageComboBoxEdit;
			if (combo != null && combo.SelectedItem is ImageComboBoxItem)
			{
				ImageComboBoxItem selectedItem = combo.SelectedItem;
				if (selectedItem != null && selectedItem.Value is DbComboBoxValue)
				{					
					currentItem = (DbComboBoxValue)selectedItem.Value;					
				}
			}
		}
	}

	/// <summary>
	/// Gridroot's extended class to search foreign keys. 
	/// </summary>
	public class GridSearchComboBox : RepositoryItemPopupContainerEdit, IAlphanumericSort
	{
		/// <summary>
		/// True if the field can be null. If true, an item with value "DBNull" (where ToString = NullDescription) will be put in the list and it will have the value DbNull.
		/// </summary>
		public bool Nullable;

		private SqlParser comboFillSql = null;
		/// <summary>
		/// Sql to fill the combo list dynamically
		/// </summary>
		public SqlParser ComboFillSql
		{
			get { return comboFillSql; }
			set
			{
				comboFillSql = value;
				if (PopupControl != null) PopupControl.RefreshParser(comboFillSql);
			}
		}

		/// <summary>
		/// The maximum number of records that can be fetched. By default no limit is set.
		/// </summary>
		public int PageSize;

		/// <summary>
		/// The table search column names. They must be in the same order as the columns in the query. 
		/// For instance, "nrCrt NAMEVAT KONTONAME" will display three columns with titles 
		/// "nrCrt", "NAMEVAT", "KONTONAME". A "-" can be passed as column name too, the corresponding will be hidden.
		/// Default value is "Code,Description"
		/// </summary>
		public string[] SearchColumnNames;

		/// <summary>
		/// Specifies whether the list is sorted by code
		/// </summary>
		public bool AlphanumericSort 
		{
			get
			{
				return PopupControl != null && PopupControl.AlphanumSortedColumns != null 
					&& PopupControl.AlphanumSortedColumns.Length != 0;
			}
			set
			{
				PopupControl.AlphanumSortedColumns = value ? new string[]{"CODE"}:null;
			}
		}

		/// <summary>
		/// The description of null value. Used when ComboFillSql is defined
		/// </summary>
		public string NullDescription
		{
			get;
			set;
		}

		public string DbFieldName
		{
			get { return Name; }
		}
		
		/// <summary>
		/// The popup control of this edit.
		/// </summary>
		public SearchPopup PopupControl
		{
			get { return (SearchPopup)base.PopupControl; }
		}

		/// <summary>
		/// Yhe name of the ownerview
		/// </summary>
		private readonly string ownerViewName;

		/// <summary>
		/// Reference to the owner grid
		/// </summary>
		private readonly DbGrid ownerGrid;

		/// <summary>
		/// The owner of this combobox
		/// </summary>
		public DbGrid OwnerGrid
		{
			get { return ownerGrid; }	
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ownerGrid"></param>
		/// <param name="ownerViewName"></param>
		public GridSearchComboBox(DbGrid ownerGrid, string ownerViewName)
		{
			this.PopupSizeable = true; //set to false to use the default size given by the database
			this.NullDescription = "";
			this.ComboFillSql = null;
			this.PageSize = int.MaxValue;
			this.SearchColumnNames = new string[] { Trl.T("Code"), Trl.T("Description") };
			Buttons.Clear();
			EditorButton closeButton = new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close);
			Buttons.Add(closeButton);
			this.ownerViewName = ownerViewName;
			this.ownerGrid = ownerGrid;
			base.PopupControl = new SearchPopup(this);
			QueryPopUp += GridSearchComboBox_QueryPopUp;
			QueryResultValue += GridSearchComboBox_QueryResultValue;
			QueryDisplayText += GridSearchComboBox_QueryDisplayText;

		}

		/// <summary>
		/// Gets code and description for the selected recordID. Used to fill the readonly field.
		/// </summary>
		/// <param name="recordID"></param>
		/// <param name="editText"></param>
		/// <param name="comboString"></param>
		public void GetCodeDescription(object recordID, out string editText, out string comboString)
		{
			if (!PopupControl.GetCodeDescription(recordID, out editText, out comboString))
			{
				SqlParser clone = new SqlParser(ComboFillSql.OriginalSql);
				clone.AdditionalConditions = string.Format("AND {0}.id={1}", PopupControl.SearchTableAlias, Convert.ToInt64(recordID));
				// we will call ModifyFillComboSQL to support some modifications when needed (for instance using @currentdateparameter)
				// not pretty but the only way to do it for the moment
				// this must be changed at a certain point if another way is found
				Globals.ModifyFillComboSQL(this, clone);
				MemDataTable t = new MemDataTable(Globals.GetCompressedLookupValues(clone.ToString()), false, "");
				if (t.Rows.Count > 0)
				{
					DataRow r = t.Rows[0];
					editText = r[1].ToString();
					for (int i = 2; i < t.Columns.Count; i++)
					{
						comboString += r[i]?.ToString() + " ";
					}
				}
			}
		}

		/// <summary>
		/// Return the owner data row. In some situations, the "GetFocusedDataRow" doesn't work since the focusedView
		/// may be the wrong one, so we get the row directly from the view.
		/// </summary>
		/// <returns></returns>
		private DataRow GetDataRow()
		{
			foreach (GridView grid in ownerGrid.Views)
			{
				if (grid.Name == ownerViewName)
				{
					if (!grid.IsDetailView || grid.IsFocusedView)
					{
						return grid.GetDataRow(grid.FocusedRowHandle);
					}
				}
			}
			return null;
		}

		private int GetFieldValue()
		{
			int recordId = 0;
			DataRow dataRow = GetDataRow();
			if (dataRow != null)
			{
				object rawId = dataRow[Name];
				if (!(rawId is DBNull))
				{
					recordId = Convert.ToInt32(rawId);
				}
			}
			return recordId;
		}

		private void GridSearchComboBox_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (ComboFillSql == null)
			{
				e.Cancel = true;
				return;
			}
			LoadPopupData();
		}

		/// <summary>
		/// (Re)load data each time the popup is opened
		/// </summary>
		public void LoadPopupData()
		{
			if (ComboFillSql == null)
			{
				return;
			}
			SqlParser clone = ComboFillSql.GetACopy();
			PopupControl.Initialize(clone, true, GetFieldValue());
		}

		/// <summary>
		/// Returns the item description for the specified field value
		/// No initial sql is involved into process
		/// </summary>
		/// <param name="fieldValue">Record ID used to make the lookup</param>
		/// <returns>Description in from : {0} {1} {2}... depending by the number of columns used in search, ignoring the first one
		/// that is the RECORDID</returns>		
		public string GetItemDescription(object fieldValue)
		{
			string editText;
			string comboString;
			PopupControl.GetCodeDescription(fieldValue, out editText, out comboString);
			return editText + " " + comboString;
		}

		private void GridSearchComboBox_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
		{
			DataRow dataRow = GetDataRow();

			if (e.Value == null)
			{
				return;
			}
			if (e.Value is System.DBNull)
			{
				//nothing to search: set the null in the string editText
				if (dataRow != null)
				{
					dataRow[Name + "_LOOKUP"] = NullDescription;
				}
			}
			else
			{
				//search the id. If none was really selected, set it to null
				int recordId = Convert.ToInt32(e.Value);
				if (dataRow != null)
				{
					dataRow[Name + "_LOOKUP"] = GetItemDescription(recordId);
				}
				if (recordId == 0)
				{
					e.Value = System.DBNull.Value; //no record was selected
				}
			}
			if (dataRow != null)
			{
				dataRow[Name] = e.Value;
			}
		}

		private void GridSearchComboBox_QueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
		{
			if (e.EditValue is System.DBNull)
			{
				//the value to show is NULL
				e.DisplayText = NullDescription;
				return;
			}
			if (e.EditValue != null)
			{
				DataRow dataRow = GetDataRow();
				if (dataRow != null && dataRow[Name].ToString() == e.EditValue.ToString())
				{
					// first try to show already known description  
					e.DisplayText = dataRow[Name + "_LOOKUP"].ToString();
					return;
				}
			}
			e.DisplayText = GetItemDescription(e.EditValue).TrimEnd();
		}

		/// <summary>
		/// Clear the cache
		/// </summary>
		public void Clear()
		{ 
			PopupControl.Clear();
		}
		
	}
}
