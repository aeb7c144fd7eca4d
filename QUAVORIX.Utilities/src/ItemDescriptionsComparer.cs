/*
 * Sorts objects of any type by a property named Description, falling back to one named Value; both
 * are found once per T by reflection. GetComparer hands out two shared instances per T: one orders
 * with AlphanumComparer, the other with the invariant-culture Comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace QUAVORIX.Utilities
{
	public class ItemDescriptionsComparer<T> : IComparer<T>
	{
		private static readonly IComparer standardObjectComparer = new Comparer(CultureInfo.InvariantCulture);

		/// <summary>
		/// The lookups include non-public properties. If T has no such property, the field is null
		/// and that side compares as empty text.
		/// </summary>
		private static readonly PropertyInfo piDescription = typeof(T).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
		private static readonly PropertyInfo piValue = typeof(T).GetProperty("Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);


		private static ItemDescriptionsComparer<T> alphabeticComparer = new ItemDescriptionsComparer<T>(false);
		private static ItemDescriptionsComparer<T> alphanumericComparer = new ItemDescriptionsComparer<T>(true);

		public static ItemDescriptionsComparer<T> GetComparer(bool isAlphanumeric)
		{
			if (isAlphanumeric)
				return alphanumericComparer;
			else
				return alphabeticComparer;
		}

		public int Compare(T x, T y)
		{
			string xDescription = string.Empty;
			string yDescription = string.Empty;

			xDescription = piDescription != null ? Convert.ToString(piDescription.GetValue(x, null)) : string.Empty;
			yDescription = piDescription != null ? Convert.ToString(piDescription.GetValue(y, null)) : string.Empty;

			// If either description is blank, both sides switch to Value, so the pair is always
			// compared on the same property.
			if (string.IsNullOrWhiteSpace(xDescription) || string.IsNullOrWhiteSpace(yDescription))
			{
				xDescription = piValue != null ? Convert.ToString(piValue.GetValue(x, null)) : string.Empty;
				yDescription = piValue != null ? Convert.ToString(piValue.GetValue(y, null)) : string.Empty;
			}

			if (isAlphanumeric)
			{
				return AlphanumComparer.Instance.Compare(xDescription, yDescription);
			}

			// The invariant-culture Comparer gives a culture-stable string order, so "item10"
			// sorts before "item2" here.
			return standardObjectComparer.Compare(xDescription, yDescription);
		}

		/// <summary>
		/// The protected constructor limits ordinary callers to the two cached instances from
		/// GetComparer.
		/// </summary>
		protected ItemDescriptionsComparer(bool isAlphanumeric)
		{
			this.isAlphanumeric = isAlphanumeric;
		}
		private readonly bool isAlphanumeric;
	}
}
