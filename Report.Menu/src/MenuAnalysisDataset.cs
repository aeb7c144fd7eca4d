using System.Data;

namespace Report.Menu
{
    /// <summary>
    /// Data of the menu analysis: table menus_data, one row per article sold in a menu, grouped by
    /// menu; the form adds the menu quantities and amounts and each article's share of its menu.
    /// </summary>
    public class MenuAnalysisDataset : DataSet
    {
        public MenuAnalysisDataset()
        {
            DataSetName = "MenuAnalysisDataset";
            DataTable menus_data = Tables.Add("menus_data");
            menus_data.Columns.Add("menu_percent", typeof(decimal));
            menus_data.Columns.Add("menu_quantity", typeof(decimal));
            menus_data.Columns.Add("menu_amount", typeof(decimal));
            menus_data.Columns.Add("menu_offered_quantity", typeof(decimal));
            menus_data.Columns.Add("menu_discard_quantity", typeof(decimal));
        }
    }
}
