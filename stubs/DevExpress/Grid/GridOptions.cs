// Stand-in for DevExpress.XtraGrid view and column options and the view appearances.
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Options holder that tells its view when an option changes.</summary>
    public class ViewOptionsBase
    {
        internal event EventHandler Changed;
        protected void Set<T>(ref T field, T value) { field = value; Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class ColumnViewOptionsBehavior : ViewOptionsBase
    {
        bool editable = true, readOnly;
        DefaultBoolean allowAddRows = DefaultBoolean.Default, allowDeleteRows = DefaultBoolean.Default;
        public bool Editable { get => editable; set => Set(ref editable, value); }
        public bool ReadOnly { get => readOnly; set => Set(ref readOnly, value); }
        /// <summary>Rows may be added unless set to False.</summary>
        public DefaultBoolean AllowAddRows { get => allowAddRows; set => Set(ref allowAddRows, value); }
        public DefaultBoolean AllowDeleteRows { get => allowDeleteRows; set => Set(ref allowDeleteRows, value); }
        public bool AutoPopulateColumns { get; set; } = true;
        public DefaultBoolean AllowFixedGroups { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
    }

    public class ColumnViewOptionsView : ViewOptionsBase
    {
        bool showColumnHeaders = true, showIndicator = true, columnAutoWidth = true, showAutoFilterRow, rowAutoHeight;
        Grid.NewItemRowPosition newItemRowPosition;
        public bool ShowColumnHeaders { get => showColumnHeaders; set => Set(ref showColumnHeaders, value); }
        public bool ShowIndicator { get => showIndicator; set => Set(ref showIndicator, value); }
        public bool ColumnAutoWidth { get => columnAutoWidth; set => Set(ref columnAutoWidth, value); }
        public bool ShowAutoFilterRow { get => showAutoFilterRow; set => Set(ref showAutoFilterRow, value); }
        public bool RowAutoHeight { get => rowAutoHeight; set => Set(ref rowAutoHeight, value); }
        public Grid.NewItemRowPosition NewItemRowPosition { get => newItemRowPosition; set => Set(ref newItemRowPosition, value); }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowViewCaption { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowChildrenInGroupPanel { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowHorizontalLines { get; set; } = true;
        public bool ShowVerticalLines { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
    }

    public class ColumnViewOptionsSelection : ViewOptionsBase
    {
        bool multiSelect;
        public bool MultiSelect { get => multiSelect; set => Set(ref multiSelect, value); }
        public Grid.GridMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInGroupRow { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class ColumnViewOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowFilterIncrementalSearch { get; set; } = true; }
    public class ColumnViewOptionsFind { public bool AllowFindPanel { get; set; } = true; public bool AlwaysVisible { get; set; } public bool ShowClearButton { get; set; } = true; public bool ShowCloseButton { get; set; } = true; public bool ShowFindButton { get; set; } = true; }
    public class OptionsColumnLayout { public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; public bool StoreLayout { get; set; } = true; }
    public class OptionsLayoutGrid { public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout(); public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } }
    public class ColumnViewOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; public bool ShowDateTimeGroupIntervalItems { get; set; } = true; public bool ShowGroupSortSummaryItems { get; set; } = true; public bool ShowGroupSummaryEditorItem { get; set; } }
    public class ColumnViewOptionsNavigation { public bool AutoFocusNewRow { get; set; } public bool AutoMoveRowFocus { get; set; } = true; public bool UseOfficePageNavigation { get; set; } = true; public bool UseTabKey { get; set; } = true; public bool EnterMoveNextColumn { get; set; } }
    public class ViewPrintOptions { public bool ExpandAllDetails { get; set; } public bool PrintDetails { get; set; } public bool AutoWidth { get; set; } = true; public bool PrintHeader { get; set; } = true; }
    public class OptionsCustomization { public bool AllowColumnMoving { get; set; } = true; public bool AllowColumnResizing { get; set; } = true; public bool AllowFilter { get; set; } = true; public bool AllowGroup { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; public bool AllowSort { get; set; } = true; }
    public class OptionsDetail { public bool EnableMasterViewMode { get; set; } = true; public bool AllowExpandEmptyDetails { get; set; } public bool AllowOnlyOneMasterRowExpanded { get; set; } public bool AllowZoomDetail { get; set; } = true; public bool EnableDetailToolTip { get; set; } public bool ShowDetailTabs { get; set; } = true; public bool SmartDetailExpand { get; set; } = true; }
    public class OptionsEditForm { public DefaultBoolean ShowUpdateCancelPanel { get; set; } }

    /// <summary>The appearances of a grid view's elements.</summary>
    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupButton { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject RowSeparator { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject FilterCloseButton { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButtonActive { get; } = new AppearanceObject();
        public AppearanceObject DetailTip { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
        public AppearanceObject TopNewRow { get; } = new AppearanceObject();

        public void Assign(GridViewAppearances source)
        {
            foreach (var p in typeof(GridViewAppearances).GetProperties())
                if (p.PropertyType == typeof(AppearanceObject)) ((AppearanceObject)p.GetValue(this)).Assign((AppearanceObject)p.GetValue(source));
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public FilterPopupMode FilterPopupMode { get; set; }
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
    }
}
