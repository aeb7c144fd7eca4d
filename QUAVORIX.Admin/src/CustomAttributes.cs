using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Grid of the custom attribute values of the record shown by the DbController: its
    /// custom_attr_data rows (ForeignKeyField holds the record's id), loaded and saved with the
    /// record. The attribute combo lists the attributes of the system categories
    /// (SystemCustomAttributes) or of the other ones, leaving out the dietary categories, which
    /// have their own grid.
    /// </summary>
    public class CustomAttributes : XtraUserControl
    {
        public DbGrid grdCustomAttributes;
        private readonly GridView vwCustomAttributes;
        private readonly GridColumnData attributeColumn = new GridColumnData("CUSTOM_ATTRIBUTE_ID", "Attribute");

        public CustomAttributes()
        {
            vwCustomAttributes = new GridView { Name = "vwCustomAttributes" };
            grdCustomAttributes = new DbGrid { Name = "grdCustomAttributes", Dock = DockStyle.Fill, DbTableName = "CUSTOM_ATTR_DATA", ForeignKeyField = "ARTICLE_ID" };
            grdCustomAttributes.MainView = vwCustomAttributes;
            grdCustomAttributes.ViewCollection.Add(vwCustomAttributes);
            vwCustomAttributes.GridControl = grdCustomAttributes;
            vwCustomAttributes.OptionsView.ShowGroupPanel = false;
            grdCustomAttributes.DbColumns.Add(attributeColumn);
            grdCustomAttributes.DbColumns.Add(new GridColumnData("CUSTOM_ATTRIBUTE_VALUE", "Value"));
            SetAttributeLookup();
            Controls.Add(grdCustomAttributes);
        }

        [Category("QUAVORIX Admin"), DefaultValue("ARTICLE_ID")]
        public string ForeignKeyField
        {
            get { return grdCustomAttributes.ForeignKeyField; }
            set { grdCustomAttributes.ForeignKeyField = value; }
        }

        [Category("QUAVORIX Admin")]
        public DbController DbController
        {
            get { return grdCustomAttributes.DbController; }
            set { grdCustomAttributes.DbController = value; }
        }

        /// <summary>
        /// True: the attributes of the system categories (is_system) are offered, else the others.
        /// </summary>
        [Category("QUAVORIX Admin"), DefaultValue(false)]
        public bool SystemCustomAttributes { get; set; }

        private void SetAttributeLookup()
        {
            attributeColumn.LookupSql = new[] { "SELECT attr.id, attr.attribute_name",
                "FROM custom_attributes attr LEFT JOIN custom_attr_categories cat ON cat.id = attr.category_id",
                "WHERE COALESCE(cat.is_system, 0) = " + (SystemCustomAttributes ? "1" : "0"),
                "AND NOT EXISTS (SELECT 1 FROM system_parameters sp WHERE attr.category_id IN (sp.dietary_allergens_id, sp.dietary_properties_id, sp.dietary_nutr_values_id, sp.dietary_other_info_id))",
                "ORDER BY attr.attribute_name" };
        }

        /// <summary>
        /// Reads the attributes offered in the attribute column again (after SystemCustomAttributes).
        /// </summary>
        public void LoadCustomAttributes()
        {
            SetAttributeLookup();
            grdCustomAttributes.SetCellStyle(attributeColumn);
        }
    }
}
