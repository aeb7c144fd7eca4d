/*
 * Lets the designer show a GridColumnData as its caption and persist it as a call to the
 * fifteen-argument constructor. A target type whose full name contains the GridColumnData type
 * name is also accepted, and the object is passed through unchanged.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace QUAVORIX.Admin.Components
{
	class GridColumnDataConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			if (destType == typeof(InstanceDescriptor) || destType == typeof(string))
				return true;
			if (destType.FullName.Contains("QUAVORIX.Admin.Components.GridColumnData"))
				return true;
			return base.CanConvertTo(context, destType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is GridColumnData)
			{
				return ((GridColumnData)value).ColumnCaption;
			}
			if (destType.FullName.Contains("QUAVORIX.Admin.Components.GridColumnData"))
			{
				return value as GridColumnData;
			}
			if (destType == typeof(InstanceDescriptor))
			{
				GridColumnData ici = (GridColumnData)value;
				// The types must be listed in exactly the full constructor's order, or
				// GetConstructor returns null.
				Type[] t = new Type[] { typeof(string), typeof(string), typeof(string[]), typeof(DbSearchMode), typeof(ComboItem[]), typeof(string), typeof(string[]), typeof(bool), typeof(int), typeof(ColumnModes), typeof(string[]), typeof(System.Drawing.Color), typeof(GridColumnFieldTypes), typeof(bool), typeof(DbSortMode) };
				// An empty ComboItems is written as null, which initialize treats as nothing to
				// add. LookupSql is written as its split lines, which the constructor parses
				// again.
				object[] p = new object[] { ici.DbFieldName, ici.ColumnCaption, ici.LookupSql, ici.SearchMode, (ici.ComboItems.Count > 0) ? ici.ComboItems.GetValues() : null, ici.NullDescription, ici.SearchColumnNames, ici.UseTreeSearchCombo, ici.PageSize, ici.ColumnMode, ici.DbFieldSql, ici.HighlightColor, ici.FieldType, ici.Temporary, ici.SortMode };
				return new InstanceDescriptor(typeof(GridColumnData).GetConstructor(t), p);
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
