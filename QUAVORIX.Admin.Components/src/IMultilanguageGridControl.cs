/*
 * Grid control that exposes its main grid view and returns the language table for a given data
 * row.
 */
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    public interface IMultilanguageGridControl
    {
        GridView MainView { get; set; }

        DbDataTable GetLanguageTable(DataRow gridRow);
    }
}
