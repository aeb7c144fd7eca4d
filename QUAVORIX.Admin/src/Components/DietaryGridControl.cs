using System.Collections.Generic;
using System.ComponentModel;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Components
{
	/// <summary>
	/// Grid of the dietary information of a record (custom_attr_data rows of the attributes in the
	/// dietary categories of the system parameters: allergens, properties, nutritional values,
	/// other information), showing only the categories switched on.
	/// </summary>
	public class DietaryGridControl : DbGrid
	{
		public DietaryGridControl()
		{
			DbTableName = "CUSTOM_ATTR_DATA";
			OrderBy = "custom_attr_data.attribute_name";
		}

		[Category("QUAVORIX Admin"), DefaultValue(false)]
		public bool ShowAllergens { get; set; }

		[Category("QUAVORIX Admin"), DefaultValue(false)]
		public bool ShowProperties { get; set; }

		[Category("QUAVORIX Admin"), DefaultValue(false)]
		public bool ShowNutrValues { get; set; }

		[Category("QUAVORIX Admin"), DefaultValue(false)]
		public bool ShowOtherInformation { get; set; }

		/// <summary>
		/// Limits the rows to the attributes of the shown dietary categories and sets up the
		/// attribute and value columns.
		/// </summary>
		public void Initialize(DbSystemParameters systemParameters)
		{
			var categories = new List<int>();
			if (systemParameters != null)
			{
				if (ShowAllergens) categories.Add(systemParameters.DietaryAllergensId);
				if (ShowProperties) categories.Add(systemParameters.DietaryPropertiesId);
				if (ShowNutrValues) categories.Add(systemParameters.DietaryNutrValuesId);
				if (ShowOtherInformation) categories.Add(systemParameters.DietaryOtherInformationId);
			}
			if (categories.Count == 0)
				categories.Add(-1);
			ExtraFilter = new[] { "AND custom_attr_data.custom_attribute_id IN (SELECT id FROM custom_attributes WHERE category_id IN (" + string.Join(",", categories) + "))" };
			DbColumns.Clear();
			DbColumns.Add(new GridColumnData("ATTRIBUTE_NAME", "Attribute", null, DbSearchMode.None, null, "", null, int.MaxValue));
			DbColumns.Add(new GridColumnData("CUSTOM_ATTRIBUTE_VALUE", "Value", null, DbSearchMode.None, null, "", null, int.MaxValue));
			Setup();
		}
	}
}
