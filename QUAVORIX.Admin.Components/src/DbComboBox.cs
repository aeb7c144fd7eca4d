using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.SharedClasses;


using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;

using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;

using QUAVORIX.Utilities;
using QUAVORIX.Compression;
using QUAVORIX.Translation;
using QUAVORIX.Serialization;

namespace QUAVORIX.Admin.Components
{
	public class MissingComboItemEventArgs
	{
		public bool Handled = false;
		public readonly object Value;
		public string ItemDescription = "";

		public MissingComboItemEventArgs(object itemValue)
		{
			Value = itemValue;
		}
	}

	public class DbComboBox : ImageComboBoxEdit, IDbComboBox, IDbControl, IAlphanumericSort
	{
		#region DB RECORD CONTROL fields and properties
		private string _dbFieldName; // The name of the DB field

		[Category("QUAVORIX Admin"), Description("The name of the field modified by this combo box")]
		public string DbFieldName
		{
			get { return _dbFieldName; }
			// Stored upper-case; null is ignored and keeps the previous name.
			set { if (value != null) { _dbFieldName = value.ToUpper(); } }
		}

		[Category("QUAVORIX Admin"), Description("The database controller this combo belongs to")]
		public DbController DbController { get; set; }

		[Category("QUAVORIX Admin"), Description("The default ID value of this combo. When field is nullable, 0 == null"), DefaultValue(0)]
		public int DefaultValue { get; set; }

		[Browsable(false), DefaultValue(null)]
		[Obsolete("Obsolete from version 4.5.16: Use LabelControl instead")]
		public System.Windows.Forms.Label Label { get; set; } // The label of the combo box

		private QUAVORIXLabelControl _labelControl;
		[Category("QUAVORIX Admin"), Description("The QUAVORIXLabelControl that describes the content of the combo box"), DefaultValue(null)]
		public QUAVORIXLabelControl LabelControl
		{
			get { return _labelControl; }
			set
			{
				_labelControl = value;
				// Setting LabelControl clears the obsolete Label, so visibility is synced to only
				// one label.
				this.Label = null;
			}
		}

		[Browsable(false)]
		public System.Windows.Forms.Control Control
		{
			get { return this; }
		}

		[Category("QUAVORIX Admin"), Description("The way this combo is used during record search"), DefaultValue(DbSearchMode.None)]
		public DbSearchMode SearchMode { get; set; }      // The way this control is used during a record search. None means that the control should not be used with the record search panel.

		[Browsable(false)]
		public string SearchValue
		{
			// Null means no selection, so the control is left out of the record search.
			get { return (SelectedIndex < 0 || (EditValue == null)) ? null : EditValue.ToString(); }
		} // Gets the field value. NULL if control must not be taken into account, Empty String if the field must be null
		#endregion

		#region DbComboBox SPECIFIC fields and properties
		private string[] _comboFillSql;
		[Category("QUAVORIX Admin"), Description("The SQL stetement used to fill the combo box. If \"\",items are configurable using the Properties.Items collection")]
		/// <summary>
		/// Sets the SQL script to fill the combo box. Setting it to null and using the Items collection, it allows manual filling of items in the Properties.Items collection
		/// </summary>
		public string[] ComboFillSql
		{
			get { return _comboFillSql; }
			set
			{
				if (value != null)
				{
					//Null or empty query means to fill the Items from TextItems property
					if (value.Length == 0 || string.Join("", value).Trim() == "")
						value = null;
				}
				// Items are cleared only when a real query is set. Manual items survive setting
				// the query to null.
				if (value != null)
					Properties.Items.Clear();
				_comboFillSql = value;
			}
		}
		#endregion

		#region Custom properties
		[Category("QUAVORIX Admin"), Description("When true, the list is sorted using the alphanumeric string comparer"), DefaultValue(false)]
		public bool AlphanumericSort { get; set; }

		[Category("QUAVORIX Admin"), Description("The description of null value. Used when ComboFillSql is defined"), DefaultValue(null)]
		public string NullDescription { get; set; }

		private readonly Dictionary<int, string> _missingIDs = new Dictionary<int, string>();
		#endregion

		#region Public events
		public event FieldChanged OnFieldChanged;

		public event MissingComboItemEvent MissingComboItem;
		#endregion

		#region Constructor
		public DbComboBox()
			: base()
		{
			Properties.PopupSizeable = true;
			// A placeholder query is set by default. Until ComboFillSql is replaced, FillComboBox
			// runs it against "tablename".
			this.ComboFillSql = (new String[] {
				"SELECT id,CAST(code AS VARCHAR(30))||' '||description",
				"FROM tablename",
				"ORDER BY code"});
			this.DrawItem += DbComboBox_DropDownCustomDrawItem;
			this.SetStyle(ControlStyles.UserPaint, true);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Fills the combobox applying des configured constraints on SQL code
		/// </summary>
		public void FillComboBox()
		{
			DbHelper.SqlParser lParser = new DbHelper.SqlParser(ComboFillSql);

			// Ask the Globals layer to apply or not the root constraint
			Globals.ModifyFillComboSQL(this, lParser);

			string data = CompressionHelper.GZipArrayToString(Globals.GetCompressedLookupValues(lParser.ToString(), out int uncompressedSize));

			// Save previous value of the combo before removing of all items
			object oldValue = this.DbValue;

			//// Clear the combo box.
			Properties.Items.Clear();
			//// Now add null item if nullable
			this.AddNullItem();
			// metadata record ends with EOT character
			int startPosition = data.IndexOf((char)4);
			// position at first data record
			startPosition = startPosition + 1;
			List<ImageComboBoxItem> comboItems;
			// check readonly
			bool hasReadOnly = false;
			// The text before the first EOT is the metadata header, one "NAME,..." line per
			// column; only a column named READONLY matters here, and it switches on a third field
			// per record.
			string metaData = data.Substring(0, startPosition - 1);
			while (metaData.Length > 0)
			{
				int index = metaData.IndexOf('\n');
				int indexComma = metaData.IndexOf(',');
				if (index > 0 && indexComma > 0 && indexComma < index)
				{
					if (metaData.Substring(0, indexComma).ToUpper().Trim() == "READONLY")
					{
						hasReadOnly = true;
					}
					// next metadata
					metaData = metaData.Substring(index + 1);
				}
				else
				{
					// break loop
					metaData = "";
				}
			}
			this.BeginUpdate();
			comboItems = new List<ImageComboBoxItem>();
			// Record layout is id ETX text ETX [readonly ETX] ... EOT. Each IndexOf must find its
			// separator; a malformed record makes Substring or Int32.Parse throw and leaves the
			// control between BeginUpdate and EndUpdate.
			while (startPosition < data.Length)
			{
				// fields are separated by ETX, records end with EOT
				// read ID
				int endPosition = data.IndexOf((char)3, startPosition);
				int id = Int32.Parse(data.Substring(startPosition, endPosition - startPosition));
				// Read text
				startPosition = endPosition + 1;
				endPosition = data.IndexOf((char)3, startPosition);
				string text = data.Substring(startPosition, endPosition - startPosition);
				bool readOnly = false;
				if (hasReadOnly)
				{
					startPosition = endPosition + 1;
					endPosition = data.IndexOf((char)3, startPosition);
					// Only the exact trimmed value "1" marks an entry read-only; an empty or any
					// other value leaves it selectable.
					if (endPosition > startPosition && data.Substring(startPosition, endPosition - startPosition).Trim() == "1")
					{
						readOnly = true;
					}
				}
				// add the item
				DbComboBoxValue cvalue = new DbComboBoxValue(id, readOnly);
				comboItems.Add(new ImageComboBoxItem(text, cvalue));
				// next record start
				startPosition = data.IndexOf((char)4, endPosition) + 1;
			}
			// Items come in query order; they are re-sorted only for alphanumeric ordering. The
			// null entry is already at index 0 and is not part of this list, so it stays first.
			if (AlphanumericSort)
			{
				comboItems.Sort(ItemDescriptionsComparer<ImageComboBoxItem>.GetComparer(AlphanumericSort));
			}
			Properties.Items.AddRange(comboItems);
			this.EndUpdate();
			// Restore the combobox value that has been removed by the
			// previous clear operation
			if (this.DbValue != oldValue)
			{
				this.DbValue = oldValue;
			}
		}

		/// <summary>
		/// Adds the null item when combo is nullable
		/// </summary>
		internal void AddNullItem()
		{
			if (!this.Nullable) return;
			ComboBoxItem item;
			if (this.Properties.Items.Count > 0)
			{
				item = this.Properties.Items[0];
				// Does not add a second null entry if index 0 already holds null or DBNull. This
				// keeps repeated FillComboBox calls from stacking entries.
				if (item != null && (item.Value == DBNull.Value || item.Value == null)) return;
			}
			string nullText;
			if (string.IsNullOrEmpty(NullDescription))
				nullText = Trl.T("None");
			else
				nullText = Trl.T(NullDescription);
			// The null entry carries DBNull.Value as its value. DbValue reads it back as DBNull.
			this.Properties.Items.Insert(0, new ImageComboBoxItem(nullText, DBNull.Value));
		}

		#endregion

		#region Overriden methods
		protected override void OnEditValueChanged()
		{
			base.OnEditValueChanged();
			// Fires on every non-null EditValue change, including ones made in code such as the
			// restore in FillComboBox.
			if (OnFieldChanged != null && this.EditValue != null) // Call the callback method when value is set by the user
				OnFieldChanged(DbFieldName, DbValue);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.LabelControl != null)
			{
				LabelControl.Visible = this.Visible;
			}
			else if (this.Label != null)
			{
				this.Label.Visible = this.Visible;
			}
		}
		#endregion

		#region Working with values
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DbDefaultValue
		{
			get { return DefaultValue; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DbIsReadOnly
		{
			get
			{
				if (DbValue != null)
				{
					// Only values bound to a DbComboBoxValue item can be read-only. A raw int for
					// a missing id never is.
					DbComboBoxValue x = this.EditValue as DbComboBoxValue;
					if (x != null) return x.ReadOnly;
				}
				return false;
			}
		}

		/// <summary>
		/// When DB value is null, Some Sql columns may return "" or 0 value if the SQL column is not null otherwise we return DB.Null
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DbValue
		{
			get
			{
				// Reads any string EditValue, and no selection on a manually filled list, as null.
				if (ComboFillSql == null && SelectedIndex < 0 || EditValue is string)
					return DBNull.Value;
				// With a fill query, id 0 is read as null, matching DefaultValue where 0 stands
				// for null. On a manually filled list, 0 stays a real value.
				if ((EditValue == null) || (EditValue.ToString() == "")
					|| (Convert.ToInt32(EditValue) == 0 && ComboFillSql != null))
					return DBNull.Value;
				return Convert.ToInt32(EditValue);
			}
			set
			{
				if (value == null)
				{
					this.EditValue = null;
					return;
				}
				if (value is DBNull)
				{
					this.EditValue = DBNull.Value;
					return;
				}
				bool lSet = false;
				ComboBoxItem item;
				// Only an Int32 is looked up among the items. Any other numeric type falls through
				// to the raw int below, so it never selects the DbComboBoxValue item.
				if (value is Int32)
				{
					// Try to detect an item whose id is this value
					for (int lI = 0; !lSet && lI < Properties.Items.Count; lI++)
					{
						item = Properties.Items[lI];
						DbComboBoxValue comboValue = item.Value as DbComboBoxValue;
						if (comboValue != null)
						{
							lSet = (comboValue.ID == Convert.ToInt32(value));
							if (lSet) this.EditValue = comboValue;
						}
					}
				}
				// An id with no matching item is kept as a plain int. OnPaint then finds no
				// SelectedItem and draws it highlighted with a looked-up description.
				if (!lSet) this.EditValue = Convert.ToInt32(value); //Or directly set the value
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Nullable { get; set; } // Indicates if the field can be null

		bool IDbComboBox.Visible
		{
			get { return this.Visible; }
			set { this.Visible = value; }
		}
		#endregion
		#region Custom Graphics
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color ReadOnlyColor { get; set; } //Shows the background color that is used to show read only items

		protected override void OnPaint(PaintEventArgs e)
		{
			// Custom drawing is used only for a read-only entry, or for a non-null value with no
			// matching item. Everything else keeps the standard look.
			if (DbIsReadOnly || (DbValue != DBNull.Value && this.SelectedItem == null))
			{
				base.OnPaint(e);
				Graphics g = e.Graphics;
				int BR = 0;
				int BL = 0;
				Rectangle rect = e.ClipRectangle;

				ImageComboBoxEditViewInfo comboViewInfo = this.GetViewInfo() as ImageComboBoxEditViewInfo;
				if (comboViewInfo != null)
				{
					BL = comboViewInfo.LeftButtons.Width;
					BR = comboViewInfo.RightButtons.Width;
				}
				else
				{
					// Fallback width when no view info is available: 16 pixels per visible button.
					BR = 16 * Properties.Buttons.VisibleCount;
				}
				Rectangle c1rect = new Rectangle(rect.X + 1 + BL, rect.Top + 1, rect.Width - 2 - BR, rect.Height - 2);

				// Guards against a zero-width rectangle. LinearGradientBrush cannot be built on an
				// empty rectangle.
				if (c1rect.Width == 0) c1rect.Width = 1;
				string DP;
				Color c;
				if (DbIsReadOnly)
				{
					DP = this.Text;
					c = ReadOnlyColor;
				}
				else
				{
					DP = this.FindMissingItem(SafeConvert.ToInt32(this.DbValue));
					c = Color.DarkSalmon;
				}
				using (Brush lbr = new LinearGradientBrush(c1rect, Color.White, c, LinearGradientMode.ForwardDiagonal))
				{
					// Start
					StringFormat sf = new StringFormat();

					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Center;
					sf.Trimming = StringTrimming.EllipsisCharacter;
					sf.FormatFlags = StringFormatFlags.NoWrap;

					g.FillRectangle(lbr, c1rect);
					// Marge
					c1rect.Inflate(0, -1);
					using (Brush textBrush = new SolidBrush(this.ForeColor))
						g.DrawString(DP, this.Font, textBrush, c1rect, sf);
					sf.Dispose();
				}
			}
			else
			{
				base.OnPaint(e);
			}
		}

		private string FindMissingItem(int itemID)
		{
			// Each id's description is cached for the life of the control, so the handler or query
			// runs at most once per id, even when it fails. A later fix in the data is not picked
			// up until a new control is created.
			if (!_missingIDs.ContainsKey(itemID))
			{
				string itemDescr = Trl.T("(ID {0} not found)", itemID);
				try
				{
					MissingComboItemEventArgs args = new MissingComboItemEventArgs(itemID);
					if (this.MissingComboItem != null)
					{
						this.MissingComboItem(this, args);
						if (args.Handled) itemDescr = args.ItemDescription;
					}
					// The query fallback runs only when no handler claimed the id. It reuses the
					// fill query with a WHERE on the first column, so id 4 with first field "t.id
					// id" becomes "t.id = 4".
					if (!args.Handled && this.ComboFillSql != null && itemID != 0)
					{
						DbHelper.SqlParser parser = new DbHelper.SqlParser(ComboFillSql);
						// Ask the Globals layer to apply or not the root constraint
						Globals.ModifyFillComboSQL(this, parser);
						if (parser.Fields.Count > 0)
						{
							// Detect the field name of the ID in the fetched fields.
							int pos = parser.Fields[0].LastIndexOfAny(new[] { ' ', '\t' });
							string idFieldName = parser.Fields[0];
							if (pos != -1)
							{
								idFieldName = idFieldName.Substring(0, pos);
							}
							parser.Conditions = string.Format("{0} = {1}", idFieldName, itemID);

							DbDataRecord aRecord = Globals.SelectRecord(parser.ToString());
							if (aRecord != null && aRecord.FieldCount > 1)
							{
								itemDescr = aRecord.GetField(1).OriginalValue.ToString(); // Use the second field as the description text
							}
						}
					}
				}
				catch (Exception)
				{
				}
				_missingIDs.Add(itemID, itemDescr);
			}
			return _missingIDs[itemID];
		}
		/// <summary>
		/// Handle the drawing of items so that they can be highlighted when not active
		/// </summary>
		private void DbComboBox_DropDownCustomDrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
			ImageComboBoxItem item = e.Item as ImageComboBoxItem;
			if (item != null)
			{
				if (item.Value is DbComboBoxValue && ((DbComboBoxValue)item.Value).ReadOnly)
				{
					Brush lBrush = null;
					// Show as disabled if selected
					if ((e.State & DrawItemState.Selected) != 0)
					{
						lBrush = new SolidBrush(Color.FromArgb(180, 180, 180));
					}
					else
					{
						lBrush = new SolidBrush(ReadOnlyColor);
					}
					e.Graphics.FillRectangle(lBrush, e.Bounds);
					using (Brush textBrush = new SolidBrush(e.Appearance.ForeColor))
						e.Graphics.DrawString(item.ToString(), e.Appearance.Font, textBrush, e.Bounds);
					// Marks the item as drawn so the default drawing does not paint over it.
					e.Handled = true;
					lBrush.Dispose();
				}
			}
		}
		#endregion
	}
}
