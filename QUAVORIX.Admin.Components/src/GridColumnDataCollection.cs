/*
 * Holds grid column definitions in an ArrayList-backed typed list, read by position or by database
 * field name.
 */
using System.Collections;
using System.Xml.Serialization;

namespace QUAVORIX.Admin.Components
{
	public class GridColumnDataCollection : CollectionBase
	{
		public GridColumnData this[int index]
		{
			get
			{
				return (GridColumnData)InnerList[index];
			}
		}

		/// <summary>
		/// Scans in insertion order comparing DbFieldName ordinal-ignore-case, so the first of any
		/// duplicate names wins.
		/// </summary>
		public GridColumnData this[string columnName]
		{
			get
			{
				foreach (GridColumnData f in InnerList)
				{
					if (f.DbFieldName.Equals(columnName, System.StringComparison.OrdinalIgnoreCase))
					{
						return f;
					}
				}
				// Returns null rather than throwing when no column matches.
				return null;
			}
		}

		public void Add(GridColumnData value)
		{
			InnerList.Add(value);
		}

		public void AddRange(GridColumnData[] values)
		{
			InnerList.AddRange(values);
		}

		public void Insert(int index, GridColumnData value)
		{
			InnerList.Insert(index, value);
		}

	}

}
