/*
 * Describes one combo-box entry as a numeric ID with a display text. Its converter shows an item
 * as a short string in property grids. It also builds an InstanceDescriptor that names the (int,
 * string) constructor, so designer-generated code rebuilds the item from those two values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace QUAVORIX.Admin.Components
{
	[TypeConverter(typeof(ComboItemConverter))]
	public class ComboItem
	{

		public ComboItem(int id, string description)
		{
			this.ID = id;
			this.Description = description;
		}

		public ComboItem()
		{

		}

		[Category("QUAVORIX Admin")]
		[Description("The numeric code related to combo item. This field is not shown in combo popup.")]
		public int ID { get; set; }

		[Category("QUAVORIX Admin")]
		[Description("The combo item description, show in combo popup.")]
		public string Description { get; set; } = "";
	}

	class ComboItemConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Claiming InstanceDescriptor lets designer serialization write a constructor call instead
		/// of separate property assignments.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			if (destType == typeof(InstanceDescriptor) || destType == typeof(string))
				return true;

			return base.CanConvertTo(context, destType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ComboItem)
			{
				ComboItem l = (ComboItem)value;
				// For ID 3 and description Red this returns ID=3,'Red'.
				return string.Format("ID={0},'{1}'", l.ID, l.Description);
			}

			if (destType == typeof(InstanceDescriptor))
			{
				ComboItem a = (ComboItem)value;
				Type[] t = new Type[] { typeof(int), typeof(string) };
				object[] p = new object[] { a.ID, a.Description };
				return new InstanceDescriptor(typeof(ComboItem).GetConstructor(t), p);
			}

			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
