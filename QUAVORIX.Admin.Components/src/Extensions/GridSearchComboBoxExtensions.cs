/*
 * Loads the popup's data first, so the popup control can look up the record ID for the code.
 */
namespace QUAVORIX.Admin.Components.Extensions
{
    public static class GridSearchComboBoxExtensions
    {
        public static object GetScbLookupId(this GridSearchComboBox scb, string code)
        {
            scb.LoadPopupData();
            return scb.PopupControl.GetRecordIDByCode(code);
        }
    }
}
