// Stand-in for DevExpress.XtraEditors enumerations (XtraEditors, Controls, Mask, Popup, DXErrorProvider).
namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum RadioGroupItemsLayout { Default, Column, Flow }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum NavigatorButtonType { Custom, First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }
    public enum HighlightStyle { Default, Standard, Skinned }
    public enum TextEditAutoCompleteMode { Default, None, AutoComplete, AutoSuggest }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph = -5, Close = 0, Right, Left, Up, Down, OK, Plus, Minus, Undo, Redo, Delete, DropDown, Combo, Ellipsis, SpinUp, SpinDown, SpinRight, SpinLeft, Search, Clear, Separator }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined, Style3D, StyleFlat, UserBlack }
    public enum CheckBoxStyle { Default, Radio, CheckBox, SvgCheckBox1, SvgRadioButton1, SvgRadioButton2, SvgToggle1, SvgStar1, SvgHeart1, Custom }
    public enum StyleIndeterminate { Unchecked, Inactive, InactiveChecked, Checked, Grayed }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum PictureStoreMode { Default, Image, ByteArray }
    public enum ProgressViewStyle { Broken, Solid }
    public enum PopupBorderStyles { Default, NoBorder, Simple, Flat, Style3D }
    public enum ScrollBarVisibility { Auto, Visible, Hidden }
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum EditValueTypeCollection { CSV, List }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, DateOnly, TimeOnly }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }
}

namespace DevExpress.XtraEditors.Popup
{
    public enum ColorDialogType { Simple, Advanced }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
}
