/*
 * Loads, edits and saves the links in CUSTOMER_LINKS for customer records, using two grids: one
 * shows the links where the customer is the descendant (its ancestors) and the other shows the
 * links where it is the ancestor (its descendants). The constructor configures both grids and
 * subscribes to DbController events, and after setup the row-count and delete events of the views
 * are hooked as well. When records are assigned, each customer's links are queried, attached to
 * the record and split between the grids. On save, both grids are joined back into one table with
 * the rows the user deleted. The deletion tracking fields are shared by the delete handlers and
 * the save path, and they are reset each time the grids are cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using DevExpress.XtraGrid;
using QUAVORIX.Admin.Server;
using DevExpress.Data;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Holds no data of its own beyond the grids and the deletion tracking; the DbController events
    /// decide when loading, clearing and saving happen.
    /// </summary>
    public class AncestorDescendantsGridsLogic
    {
        /// <summary>
        /// Grid controls and their views are kept so the event handlers can reach the data sources,
        /// column lookups and row counts.
        /// </summary>
        private DbGrid _grdAncestors;
        private DbGrid _grdDescendants;
        private GridView _gvwAncestors;
        private GridView _gvwDescendants;

        // Lookup filter keys
        private const string _customerIdPlaceholder = "#id#";

        // Lookup filter statements. #id# placeholders are replaced at run-time.
        private string _sqlAncestors =
@"SELECT customers.id, customers.code, COALESCE(customers.description, '') || ' ' || COALESCE(customers.first_name, '')
FROM customers
WHERE
  customers.id <> #id# AND customers.id NOT IN (SELECT descendant_id FROM customer_links) !!VisibilityChildFilter
ORDER BY customers.code";

        /// <summary>
        /// Compared with the ancestors lookup, this one excludes customers that already appear as
        /// an ancestor in any link rather than as a descendant. Only the #id# token is replaced by
        /// this class; the !!VisibilityChildFilter token is left in the text.
        /// </summary>
        private string _sqlDescendants =
@"SELECT customers.id, customers.code, COALESCE(customers.description, '') || ' ' || COALESCE(customers.first_name, '')
FROM customers
WHERE
  customers.id <> #id# AND customers.id NOT IN (SELECT ancestor_id FROM customer_links) !!VisibilityChildFilter 
ORDER BY customers.code";

        /// <summary>
        /// Set in RowDeleting from the row's ID and read in RowDeleted, carrying the record from
        /// one event to the other.
        /// </summary>
        private DbDataRecord _deletingRecord;
        /// <summary>
        /// Links removed from either grid since the last clear; JoinRelatives appends them to the
        /// saved table and then deletes them there.
        /// </summary>
        private List<DbDataRecord> _deletedRecords = new List<DbDataRecord>();

        public AncestorDescendantsGridsLogic(DbController dbController, DbGrid grdAncestors, GridView gvwAncestors,
            DbGrid grdDescendants, GridView gvwDescendants)
        {
            _grdAncestors = grdAncestors;
            _grdDescendants = grdDescendants;

            _gvwAncestors = gvwAncestors;
            _gvwDescendants = gvwDescendants;

            // InitGridViews ends with ApplyRelativesColumnsFiltering, which reads _grdAncestors
            // and _grdDescendants, so the fields must be assigned before this call.
            InitGridViews(grdAncestors, gvwAncestors, grdDescendants, gvwDescendants);

            dbController.AfterSetupControls += new SimpleEvent(dbController_AfterSetupControls);
            dbController.AssignUnboundedControls += new TableHandlingEvent(dbController_AssignUnboundedControls);
            dbController.ClearExtraControls += new SimpleEvent(dbController_ClearExtraControls);
            dbController.SaveExtraRecordData += new RecordHandlingEvent(dbController_SaveExtraRecordData);
        }

        public void dbController_AfterSetupControls()
        {
            // Starts from empty grids and empty deletion tracking before the view events are
            // hooked.
            dbController_ClearExtraControls();

            // Any change in the row count of either view re-evaluates which grid may be edited.
            _gvwAncestors.RowCountChanged += RelativesGrid_RowCountChanged;
            _gvwDescendants.RowCountChanged += RelativesGrid_RowCountChanged;
                        
            _gvwAncestors.RowDeleted += _gvw_RowDeleted;
            _gvwAncestors.RowDeleting += _gvw_RowDeleting;

            _gvwDescendants.RowDeleted += _gvw_RowDeleted;
            _gvwDescendants.RowDeleting += _gvw_RowDeleting;
        }

        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            dbController_ClearExtraControls();
            // Lookups exclude a specific customer only when exactly one record is loaded. For
            // example, a table with 3 records, or no table at all, yields -1, so the queries read
            // "customers.id <> -1".
            ApplyRelativesColumnsFiltering(table?.RecordCount == 1 ? (int)table["ID"] : -1);
            if (table?.RecordCount > 0)
            {
                // Each record gets its own relatives table, but the grid data sources are
                // overwritten on every pass, so with several records the grids end up showing the
                // last record's links.
                for (int i = 0; i < table.RecordCount; i++)
                {
                    DbDataRecord customer = table.GetRecord(i);
                    // Selects links where the customer is on either side, with display text built
                    // from code, description and first name. The LEFT OUTER JOIN keeps a link even
                    // without a matching customer row, and COALESCE turns missing parts into empty
                    // strings.
                    DbDataTable relatives = Globals.SelectTable($@"SELECT CUSTOMER_LINKS.id, CUSTOMER_LINKS.ancestor_id, CUSTOMER_LINKS.descendant_id
  , COALESCE(a.code, '') || ' ' || COALESCE(a.description, '') || ' ' || COALESCE(a.first_name, '') ancestor_id_lookup
  , COALESCE(d.code, '') || ' ' || COALESCE(d.description, '') || ' ' || COALESCE(d.first_name, '') descendant_id_lookup
FROM 
  CUSTOMER_LINKS
  LEFT OUTER JOIN customers a ON a.id = CUSTOMER_LINKS.ancestor_id
  LEFT OUTER JOIN customers d ON d.id = CUSTOMER_LINKS.descendant_id
WHERE 
  ancestor_id = {customer.ID} OR descendant_id = {customer.ID}");

                    // Attaches the full, unsplit link table to the record, replacing any table it
                    // already carried.
                    customer.AddOrReplaceTable(relatives);

                    SplitRelatives(customer.ID, relatives, out DbDataTable parents, out DbDataTable descendants);
                    _grdAncestors.DataSource = parents;
                    _grdDescendants.DataSource = descendants;
                }
            }
        }

        /// <summary>
        /// Resetting the deletion tracking here keeps deletions made on one record from being saved
        /// with the next one.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            _grdAncestors.DataSource?.Clear();
            _grdAncestors.Setup();
            _grdDescendants.DataSource?.Clear();
            _grdDescendants.Setup();

            _deletedRecords.Clear();
            _deletingRecord = null;
        }

        private void dbController_SaveExtraRecordData(DbDataRecord customer)
        {
            if (customer != null)
            {
                // A record without an ID field gets 0, so JoinRelatives has a number to write into
                // the customer side of every link.
                if (!customer.FieldPresent("ID"))
                {
                    customer.ID = 0;
                }

                // The grid data sources are passed directly, and JoinRelatives writes the customer
                // ID into their rows in place.
                DbDataTable relatives = JoinRelatives(customer.ID, _grdAncestors.DataSource, _grdDescendants.DataSource);
                customer.AddOrReplaceTable(relatives);
            }
        }

        /// <summary>
        /// Sorts each link by which side holds the customer. For customer 7, link (ancestor 3,
        /// descendant 7) goes to parents, (7, 9) goes to descendants, and (7, 7) or (3, 4) is
        /// logged and dropped. Both outputs start as copies made with Copy(false, false) before
        /// records are added.
        /// </summary>
        private void SplitRelatives(int customerId, DbDataTable relatives, out DbDataTable parents, out DbDataTable descendants)
        {
            parents = relatives.Copy(false, false);
            descendants = relatives.Copy(false, false);

            for (int i = 0; i < relatives.RecordCount; i++)
            {
                DbDataRecord link = relatives.GetRecord(i);

                if ((int)link["ANCESTOR_ID"] != customerId && (int)link["DESCENDANT_ID"] == customerId)
                {
                    parents.AddRecord(link);
                }
                else if ((int)link["DESCENDANT_ID"] != customerId && (int)link["ANCESTOR_ID"] == customerId)
                {
                    descendants.AddRecord(link);
                }
                else
                {
                    Trace.Log($"Record id = {link.ID} (ancestor = {link["ANCESTOR_ID"]}, descendant = {link["DESCENDANT_ID"]}) is not a valid relative to customer {customerId}, and will be discarded.");
                }
            }
        }

        /// <summary>
        /// Every ancestor row gets the customer as descendant and every descendant row gets it as
        /// ancestor, which also fills the customer side of rows the user added in the grids. The
        /// result starts as a copy of the parents table, and the descendant rows are appended to
        /// it.
        /// </summary>
        private DbDataTable JoinRelatives(int customerId, DbDataTable parents, DbDataTable descendants)
        {
            for (int i = 0; i < parents.RecordCount; i++)
            {
                parents.GetRecord(i)["descendant_id"] = customerId; //the current customer is the descendant of its parents
            }

            DbDataTable result = parents.Copy(true, false);
            for (int i = 0; i < descendants.RecordCount; i++)
            {
                DbDataRecord descendant = descendants.GetRecord(i);
                descendant["ancestor_id"] = customerId; //the current customer is the ancestor of its descendants
                result.AddRecord(descendant);
            }

            // Deleted links are no longer in the grid tables, so they are added back and then
            // removed with DeleteRecord; the returned table thus lists them through DeleteRecord
            // instead of leaving them out.
            foreach (var link in _deletedRecords)
            {
                result.AddRecord(link);
            }

            foreach (var link in _deletedRecords)
            {
                result.DeleteRecord(link);
            }

            return result;
        }

        /// <summary>
        /// Configures both grids on CUSTOMER_LINKS with a single lookup column each. The standard
        /// navigator buttons are hidden, and an export custom button is added.
        /// </summary>
        private void InitGridViews(DbGrid grdAncestors, GridView gvwAncestors, DbGrid grdDescendants, GridView gvwDescendants)
        {
            // 
            // grdAncestors
            // 
            grdAncestors.CanMerge = false;
            grdAncestors.ChildGrids = new DbGrid[] { };
            grdAncestors.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("ANCESTOR_ID", Trl.T("Ancestor"), null, DbSearchMode.Like, null, "", new string[] { Trl.T("Code"), Trl.T("Description") })});
            grdAncestors.DbController = null;
            grdAncestors.DbTableName = "CUSTOMER_LINKS";
            grdAncestors.Dock = System.Windows.Forms.DockStyle.Fill;
            grdAncestors.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdAncestors.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdAncestors.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdAncestors.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdAncestors.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdAncestors.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdAncestors.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdAncestors.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
            new NavigatorCustomButton(-1, 12, true, true, Trl.T(@"Export grid data"), Trl.T("export")) });
            // In the ancestors grid the current customer sits in DESCENDANT_ID, so that column
            // links the rows to the customer.
            grdAncestors.ForeignKeyField = "DESCENDANT_ID";
            grdAncestors.Location = new System.Drawing.Point(2, 20);
            grdAncestors.MainView = gvwAncestors;
            grdAncestors.Name = "grdHierarchy";
            grdAncestors.Size = new System.Drawing.Size(346, 537);
            grdAncestors.TabIndex = 1;
            grdAncestors.UseEmbeddedNavigator = true;
            grdAncestors.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gvwAncestors});
            // 
            // gvwAncestors
            // 
            gvwAncestors.GridControl = grdAncestors;
            gvwAncestors.Name = "vwHierarchy";
            gvwAncestors.OptionsCustomization.AllowFilter = false;
            gvwAncestors.OptionsCustomization.AllowGroup = false;
            gvwAncestors.OptionsMenu.EnableColumnMenu = false;
            gvwAncestors.OptionsMenu.EnableFooterMenu = false;
            gvwAncestors.OptionsMenu.EnableGroupPanelMenu = false;
            gvwAncestors.OptionsView.EnableAppearanceEvenRow = true;
            gvwAncestors.OptionsView.EnableAppearanceOddRow = true;
            // The new-item row at the bottom is counted in the view's RowCount, which
            // CountRelativesOnForm offsets by one.
            gvwAncestors.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvwAncestors.OptionsView.ShowGroupPanel = false;
            // 
            // grdDescendants
            // 
            grdDescendants.CanMerge = false;
            grdDescendants.ChildGrids = new DbGrid[] { };
            grdDescendants.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("DESCENDANT_ID", Trl.T("Descendant"), null, DbSearchMode.Like, null, "", new string[] { Trl.T("Code"), Trl.T("Description") })});
            grdDescendants.DbController = null;
            grdDescendants.DbTableName = "CUSTOMER_LINKS";
            grdDescendants.Dock = System.Windows.Forms.DockStyle.Fill;
            grdDescendants.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdDescendants.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdDescendants.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdDescendants.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdDescendants.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdDescendants.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdDescendants.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdDescendants.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
            new NavigatorCustomButton(-1, 12, true, true, Trl.T(@"Export grid data"), Trl.T("export"))});
            // In the descendants grid the current customer sits in ANCESTOR_ID, the reverse of the
            // ancestors grid.
            grdDescendants.ForeignKeyField = "ANCESTOR_ID";
            grdDescendants.Location = new System.Drawing.Point(2, 20);
            grdDescendants.MainView = gvwDescendants;
            grdDescendants.Name = "grdDescendants";
            grdDescendants.Size = new System.Drawing.Size(338, 537);
            grdDescendants.TabIndex = 1;
            grdDescendants.UseEmbeddedNavigator = true;
            grdDescendants.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gvwDescendants});
            // 
            // gvwDescendants
            // 
            gvwDescendants.GridControl = grdDescendants;
            gvwDescendants.Name = "gvwDescendants";
            gvwDescendants.OptionsCustomization.AllowFilter = false;
            gvwDescendants.OptionsCustomization.AllowGroup = false;
            gvwDescendants.OptionsMenu.EnableColumnMenu = false;
            gvwDescendants.OptionsMenu.EnableFooterMenu = false;
            gvwDescendants.OptionsMenu.EnableGroupPanelMenu = false;
            gvwDescendants.OptionsView.EnableAppearanceEvenRow = true;
            gvwDescendants.OptionsView.EnableAppearanceOddRow = true;
            gvwDescendants.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvwDescendants.OptionsView.ShowGroupPanel = false;

            // No customer is known yet, so the lookups start with -1 in place of #id#.
            ApplyRelativesColumnsFiltering();
        }

        /// <summary>
        /// Puts the customer ID into both lookup statements and then runs Setup on both grids
        /// again. For example, customer 42 gives "customers.id &lt;&gt; 42"; the default of -1
        /// excludes no real customer by ID.
        /// </summary>
        private void ApplyRelativesColumnsFiltering(int customerId = -1)
        {
            _grdAncestors.DbColumns["ANCESTOR_ID"].LookupSql = new[] { _sqlAncestors.Replace(_customerIdPlaceholder, customerId.ToString()) };
            _grdDescendants.DbColumns["DESCENDANT_ID"].LookupSql = new[] { _sqlDescendants.Replace(_customerIdPlaceholder, customerId.ToString()) };
            _grdAncestors.Setup();
            _grdDescendants.Setup();
        }

        private void ManageHierarchyGridsEnabling()
        {
            // Manage hierarchy grids enabling.
            // If there is at least one ancestor then you cannot add any descendant and viceversa.

            _gvwDescendants.OptionsBehavior.Editable = !IsThereAnyAncestor;
            // For example, one ancestor row plus the new-item row gives RowCount 2 and a count of
            // 1, so the descendants grid becomes read-only while the ancestors grid stays
            // editable.
            _gvwAncestors.OptionsBehavior.Editable = !IsThereAnyDescendant;
        }

        private bool IsThereAnyDescendant
        {
            get { return CountRelativesOnForm(true) > 0; }
        }

        private bool IsThereAnyAncestor
        {
            get { return CountRelativesOnForm(false) > 0; }
        }

        /// <summary>
        /// Returns the total relatives on the form (descendants or ancestors depending on the passed parameter)
        /// </summary>
        private int CountRelativesOnForm(bool lookForChildren)
        {
            // An empty grid still has its new-item row, so its RowCount is 1 and this returns 0.
            return (lookForChildren ? _gvwDescendants : _gvwAncestors).RowCount - 1; //-1 --> new row is always created
        }

        /// <summary>
        /// Called by the RowCountChanged events of the ancestors and descendants views, it is used to enable or disable the
        /// respective grid in order to prevent adding both ancestors and descendants to a customer. Which relative can
        /// be added depends on which ancestor or descendant is inserted first by the user
        /// </summary>
        private void RelativesGrid_RowCountChanged(object sender, EventArgs e)
        {
            ManageHierarchyGridsEnabling();
        }

        private void _gvw_RowDeleting(object sender, RowDeletingEventArgs e)
        {
            GridView view = (GridView)sender;
            DbDataTable table = ((DbGrid)view.GridControl).DataSource;
            // Looks the record up in the grid's data source by the row's ID, read with
            // SafeConvert. A null result is skipped in RowDeleted.
            _deletingRecord = table.GetRecordByID(SafeConvert.ToInt32(view.GetDataRow(e.RowHandle)["ID"]));
        }

        private void _gvw_RowDeleted(object sender, RowDeletedEventArgs e)
        {
            // Only a record found by RowDeleting is queued for deletion when the link table is
            // saved.
            if (_deletingRecord != null)
            {
                _deletedRecords.Add(_deletingRecord);
            }
        }
    }
}
