/*
 * Maps group families to their ID column names and lists families in the order a matching-order
 * setting asks for. GetOrderedFamilies gives the order in which to try families, and GetFieldName
 * gives the column to read for each one.
 */
using System.Collections.Generic;

namespace QUAVORIX.Core.DataClasses
{
	public static class GroupFamilyWithSubsidyExtensions
	{
		public static string GetFieldName(this GroupFamilyWithSubsidy family)
		{
			// Subsidized maps to SUBSIDY_GROUP_ID; D, C and B get their own columns, and any other
			// value, A included, falls to GROUP_A_ID.
			if (family != GroupFamilyWithSubsidy.Subsidized)
			{
				switch (family)
				{
				case GroupFamilyWithSubsidy.D:
					return "GROUP_D_ID";
				case GroupFamilyWithSubsidy.C:
					return "GROUP_C_ID";
				case GroupFamilyWithSubsidy.B:
					return "GROUP_B_ID";
				default:
					return "GROUP_A_ID";
				}
			}
			return "SUBSIDY_GROUP_ID";
		}

		public static List<GroupFamilyWithSubsidy> GetOrderedFamilies(this GroupFamilyMatchingOrder order)
		{
			// Each call builds a new list, so callers can change it without affecting later calls.
			switch (order)
			{
			case GroupFamilyMatchingOrder.DCBA:
				return new List<GroupFamilyWithSubsidy>
				{
					GroupFamilyWithSubsidy.D,
					GroupFamilyWithSubsidy.C,
					GroupFamilyWithSubsidy.B,
					GroupFamilyWithSubsidy.A
				};
			// Five entries with Subsidized first, e.g. Subsidized, D, C, B, A.
			case GroupFamilyMatchingOrder.SDCBA:
				return new List<GroupFamilyWithSubsidy>
				{
					GroupFamilyWithSubsidy.Subsidized,
					GroupFamilyWithSubsidy.D,
					GroupFamilyWithSubsidy.C,
					GroupFamilyWithSubsidy.B,
					GroupFamilyWithSubsidy.A
				};
			case GroupFamilyMatchingOrder.ABCD:
				return new List<GroupFamilyWithSubsidy>
				{
					GroupFamilyWithSubsidy.A,
					GroupFamilyWithSubsidy.B,
					GroupFamilyWithSubsidy.C,
					GroupFamilyWithSubsidy.D
				};
			// Any order not named above yields A to D followed by Subsidized, the only order that
			// puts Subsidized last.
			default:
				return new List<GroupFamilyWithSubsidy>
				{
					GroupFamilyWithSubsidy.A,
					GroupFamilyWithSubsidy.B,
					GroupFamilyWithSubsidy.C,
					GroupFamilyWithSubsidy.D,
					GroupFamilyWithSubsidy.Subsidized
				};
			}
		}
    }
}
