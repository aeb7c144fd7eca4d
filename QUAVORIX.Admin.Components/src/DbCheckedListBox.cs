using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Checked list of records filled by ListFillSql (id, code, description ...) or from an enum.
    /// With ShowSearchEdit a text box above the list shows only the items containing the typed text
    /// (from SearchMinNumChars characters on); checked items stay checked when hidden.
    /// </summary>
    public class DbCheckedListBox : CheckedListBoxControl, IAlphanumericSort
    {
        /// <summary>
        /// The value of an item: the record ID, its code and description.
        /// </summary>
        public class ListboxItem
        {
            public int ID;
            public string Code;
            public string Description;
            public Enum EnumValue;

            public ListboxItem(int id, string code, string description)
            {
                ID = id;
                Code = code;
                Description = description;
            }

            public ListboxItem(int id, string description) : this(id, "", description)
            {
            }

            public override string ToString() => string.IsNullOrEmpty(Code) ? Description : Code + " " + Description;
        }

        private readonly TextEdit searchEdit = new TextEdit { Dock = DockStyle.Top, Visible = false };
        private string[] listFillSql;

        public DbCheckedListBox()
        {
            CheckOnClick = true;
            Controls.Add(searchEdit);
            searchEdit.EditValueChanged += (sender, e) => { RefreshItems(); SearchTextChanged?.Invoke(this, EventArgs.Empty); };
        }

        [Category("QUAVORIX Admin"), Description("The query filling the list: id, code, description ...")]
        public string[] ListFillSql
        {
            get { return listFillSql; }
            set { listFillSql = value == null || value.Length == 0 || string.Join("", value).Trim() == "" ? null : value; }
        }

        [Category("QUAVORIX Admin"), DefaultValue(false)]
        public bool ShowSearchEdit
        {
            get { return searchEdit.Visible; }
            set { searchEdit.Visible = value; }
        }

        [Category("QUAVORIX Admin"), DefaultValue(0)]
        public int SearchMinNumChars { get; set; }

        [Category("QUAVORIX Admin"), DefaultValue("")]
        public string SearchText
        {
            get { return searchEdit.Text; }
            set { searchEdit.Text = value ?? ""; }
        }

        [Category("QUAVORIX Admin"), DefaultValue(false)]
        public bool AlphanumericSort { get; set; }

        [Category("QUAVORIX Admin"), Description("The description of the item of no record (ID 0); none when empty"), DefaultValue(null)]
        public string NullDescription { get; set; }

        public event EventHandler SearchTextChanged;

        /// <summary>
        /// The items shown: all, or those containing the search text.
        /// </summary>
        protected override IEnumerable GetSourceItems()
        {
            string text = SearchText.Trim();
            if (!ShowSearchEdit || text.Length == 0 || text.Length < SearchMinNumChars)
                return Items;
            return Items.Cast<CheckedListBoxItem>().Where(i => i.ToString().IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
        }

        /// <summary>
        /// Fills the list from ListFillSql; the IDs checked before stay checked.
        /// </summary>
        public void FillListBox()
        {
            if (ListFillSql == null)
                return;
            var parser = new SqlParser(ListFillSql);
            Globals.ModifyFillComboSQL(this, parser);
            var table = new MemDataTable(Globals.GetCompressedLookupValues(parser.ToString()), false);
            var items = new List<ListboxItem>();
            foreach (DataRow row in table.Rows)
            {
                string description = string.Join(" ", Enumerable.Range(2, Math.Max(0, table.Columns.Count - 2)).Select(i => Convert.ToString(row[i])).Where(s => s != ""));
                items.Add(new ListboxItem(SafeConvert.ToInt32(row[0]), table.Columns.Count > 1 ? Convert.ToString(row[1]) : "", description));
            }
            if (AlphanumericSort)
                items.Sort((a, b) => ItemDescriptionsComparer<string>.GetComparer(true).Compare(a.ToString(), b.ToString()));
            SetItems(items);
        }

        public void FillListBox(string sqlStatement)
        {
            ListFillSql = new[] { sqlStatement };
            FillListBox();
        }

        /// <summary>
        /// Fills the list with the values of the enum, described in the current language; a value
        /// with several names (aliases) stands once.
        /// </summary>
        public void FillListBox<T>()
        {
            SetItems(Enum.GetValues(typeof(T)).Cast<Enum>().Distinct().Select(v => new ListboxItem(Convert.ToInt32(v), "", Trl.TrlEnum(v)) { EnumValue = v }).ToList());
        }

        private void SetItems(List<ListboxItem> items)
        {
            var checkedIDs = new HashSet<string>(GetSelectedItemsIDs().Cast<string>());
            if (!string.IsNullOrEmpty(NullDescription))
                items.Insert(0, new ListboxItem(0, "", Trl.T(NullDescription)));
            Items.Clear();
            foreach (ListboxItem item in items)
                Items.Add(new CheckedListBoxItem(item, checkedIDs.Contains(item.ID.ToString())));
        }

        private IEnumerable<ListboxItem> CheckedValues => Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).OfType<ListboxItem>();

        public StringCollection GetSelectedItemsIDs()
        {
            var ids = new StringCollection();
            ids.AddRange(CheckedValues.Select(v => v.ID.ToString()).ToArray());
            return ids;
        }

        public StringCollection GetSelectedItemsDescriptions()
        {
            var descriptions = new StringCollection();
            descriptions.AddRange(CheckedValues.Select(v => v.ToString()).ToArray());
            return descriptions;
        }

        /// <summary>
        /// The descriptions of the checked enum values in the given language.
        /// </summary>
        public List<string> GetSelectedItemsDescriptions<T>(string language)
        {
            return CheckedValues.Select(v => Trl.TrlEnum(v.EnumValue ?? (Enum)Enum.ToObject(typeof(T), v.ID), language)).ToList();
        }

        /// <summary>
        /// The ID of the item shown at the index.
        /// </summary>
        public int GetItemID(int index)
        {
            return (GetItem(index) as CheckedListBoxItem)?.Value is ListboxItem item ? item.ID : 0;
        }

        public void SelectItem(int id, bool check)
        {
            foreach (CheckedListBoxItem item in Items)
                if (item.Value is ListboxItem value && value.ID == id)
                    item.CheckState = check ? CheckState.Checked : CheckState.Unchecked;
        }

        public void SelectItem(string id, bool check)
        {
            SelectItem(SafeConvert.ToInt32(id), check);
        }

        public void SelectAll(bool check)
        {
            foreach (CheckedListBoxItem item in Items)
                item.CheckState = check ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Empties the search text and unchecks every item.
        /// </summary>
        public new void Clear()
        {
            SearchText = "";
            SelectAll(false);
        }
    }
}
