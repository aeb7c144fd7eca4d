using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Read-only list of the custom attributes (those outside the dietary categories, which have
    /// their own grid) with the values the record shown by the DbController has for them
    /// (custom_attr_data rows whose ForeignKeyField is the record's id).
    /// </summary>
    public class CustomAttributes : XtraUserControl
    {
        private readonly GridControl grdAttributes;
        private readonly GridView vwAttributes;
        private readonly DataTable attributes;
        private DbController dbController;
        private int recordId;

        public CustomAttributes()
        {
            attributes = new DataTable("custom_attributes");
            attributes.Columns.Add("ID", typeof(int));
            attributes.Columns.Add("ATTRIBUTE_NAME", typeof(string));
            attributes.Columns.Add("VALUE", typeof(string));
            vwAttributes = new GridView();
            grdAttributes = new GridControl { Dock = DockStyle.Fill, MainView = vwAttributes, DataSource = attributes };
            grdAttributes.ViewCollection.Add(vwAttributes);
            vwAttributes.GridControl = grdAttributes;
            vwAttributes.OptionsBehavior.Editable = false;
            vwAttributes.OptionsView.ShowGroupPanel = false;
            vwAttributes.PopulateColumns();
            vwAttributes.Columns["ID"].Visible = false;
            vwAttributes.Columns["ATTRIBUTE_NAME"].Caption = Trl.T("Attribute");
            vwAttributes.Columns["VALUE"].Caption = Trl.T("Value");
            Controls.Add(grdAttributes);
        }

        [Category("QUAVORIX Admin"), DefaultValue("ARTICLE_ID")]
        public string ForeignKeyField { get; set; } = "ARTICLE_ID";

        [Category("QUAVORIX Admin")]
        public DbController DbController
        {
            get { return dbController; }
            set
            {
                if (dbController != null)
                {
                    dbController.LoadExtraRecordData -= LoadRecord;
                    dbController.ClearExtraControls -= ClearRecord;
                }
                dbController = value;
                if (dbController != null)
                {
                    dbController.LoadExtraRecordData += LoadRecord;
                    dbController.ClearExtraControls += ClearRecord;
                }
            }
        }

        private void LoadRecord(DbDataRecord record)
        {
            recordId = record.ID;
            LoadCustomAttributes();
        }

        private void ClearRecord()
        {
            recordId = 0;
            LoadCustomAttributes();
        }

        /// <summary>
        /// Reads the custom attributes again, with the values of the current record.
        /// </summary>
        public void LoadCustomAttributes()
        {
            attributes.Rows.Clear();
            var dietary = new List<int>();
            if (Admin.SystemParameters != null)
                dietary.AddRange(new[] { Admin.SystemParameters.DietaryAllergensId, Admin.SystemParameters.DietaryPropertiesId,
                    Admin.SystemParameters.DietaryNutrValuesId, Admin.SystemParameters.DietaryOtherInformationId });
            DbDataTable list = Globals.SelectTable("SELECT id, attribute_name, category_id FROM custom_attributes ORDER BY attribute_name");
            if (list == null)
                return;
            var values = new Dictionary<int, string>();
            if (recordId > 0)
            {
                DbDataTable data = Globals.SelectTable("SELECT custom_attribute_id, custom_attribute_value FROM custom_attr_data WHERE " + ForeignKeyField.ToLower() + " = " + recordId);
                if (data != null)
                    foreach (DbDataRecord value in data)
                        values[SafeConvert.ToInt32(value["custom_attribute_id"])] = SafeConvert.ToString(value["custom_attribute_value"]);
            }
            foreach (DbDataRecord attribute in list)
            {
                if (dietary.Contains(SafeConvert.ToInt32(attribute["category_id"])))
                    continue;
                values.TryGetValue(attribute.ID, out string value);
                attributes.Rows.Add(attribute.ID, SafeConvert.ToString(attribute["attribute_name"]), value);
            }
        }
    }
}
